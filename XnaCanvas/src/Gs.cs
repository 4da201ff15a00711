using Microsoft.Xna.Framework;
using XnaCanvas;

namespace Gs
{
    /// <summary>
    /// AddVertex with a position only: the vertex gets a zero normal and the object's current
    /// colour.
    /// </summary>
    public static class XObjectEx
    {
        public static void AddVertex(this XObject xo, Vector2 pos)
        {
            xo.AddVertex(pos, Vector3.Zero);
        }
        public static void AddVertex(this XObject xo, Vector3 pos)
        {
            xo.AddVertex(pos, Vector3.Zero);
        }
    }
}

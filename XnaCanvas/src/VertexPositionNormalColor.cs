/*
 * Describes one vertex to the graphics device: a position, a normal and a Vector4 color. The
 * meshes in XObj3 are built from these vertices. The setters change the struct and return it, so
 * callers must store the returned value; ResetNomal writes it back into the list slot. Transform
 * returns a new vertex and keeps the color.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XnaCanvas
{
    public struct VertexPositionNormalColor : IVertexType
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 color;

        public VertexPositionNormalColor(Vector3 position, Vector3 normal, Vector4 color)
        {
            this.position = position;
            this.normal = normal;
            this.color = color;
        }
        public VertexPositionNormalColor SetNormal(Vector3 nomal)
        {
            this.normal = nomal;
            return this;
        }
        public VertexPositionNormalColor SetPosition(Vector3 pos)
        {
            this.position = pos;
            return this;
        }
        public VertexPositionNormalColor SetColor(Vector4 color)
        {
            this.color = color;
            return this;
        }
        public VertexPositionNormalColor Transform(Matrix transform)
        {
            var p = Vector3.Transform(this.position, transform);
            // TransformNormal skips the matrix translation, so a moved mesh keeps its normal
            // directions.
            var n = Vector3.TransformNormal(this.normal, transform);
            var c = this.color;
            return new VertexPositionNormalColor(p, n, c);
        }

        public VertexDeclaration VertexDeclaration
        {
            get
            {
                // The offsets follow the field order and sizes: two Vector3 fields of 12 bytes
                // each put color at byte 24, so one vertex is 40 bytes. A new declaration is built
                // on each read.
                return new VertexDeclaration
                (
                    new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
                    new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
                    new VertexElement(24, VertexElementFormat.Vector4, VertexElementUsage.Color, 0)
                );
            }
        }
    }
}

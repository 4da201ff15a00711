// Stand-in for Silverlight 5's 3D glue (System.Windows.Controls.DrawingSurface, DrawEventArgs and
// System.Windows.Graphics.GraphicsDeviceManager). Silverlight drew them through XNA inside the
// plug-in; here they hand on to PluginHost, a MonoGame Game, which sets Current and raises Draw.
using System;
using Microsoft.Xna.Framework.Graphics;

namespace System.Windows.Controls
{
    /// <summary>Raises Draw on the plug-in's next frame after each Invalidate.</summary>
    public class DrawingSurface : FrameworkElement
    {
        internal bool invalidated;
        public event EventHandler<DrawEventArgs> Draw;
        public void Invalidate() { invalidated = true; }
        internal void RaiseDraw(DrawEventArgs e) { Draw?.Invoke(this, e); }
    }

    public class DrawEventArgs : EventArgs
    {
        readonly DrawingSurface surface;
        internal DrawEventArgs(DrawingSurface surface, TimeSpan deltaTime, TimeSpan totalTime, GraphicsDevice device)
        {
            this.surface = surface;
            DeltaTime = deltaTime;
            TotalTime = totalTime;
            GraphicsDevice = device;
        }
        public TimeSpan DeltaTime { get; private set; }
        public TimeSpan TotalTime { get; private set; }
        public GraphicsDevice GraphicsDevice { get; private set; }
        /// <summary>Asks for another Draw on the next frame.</summary>
        public void InvalidateSurface() { surface.Invalidate(); }
    }
}

namespace System.Windows.Graphics
{
    public class GraphicsDeviceManager
    {
        internal GraphicsDeviceManager(GraphicsDevice device) { GraphicsDevice = device; }
        /// <summary>Set by the plug-in host once its device exists; null before.</summary>
        public static GraphicsDeviceManager Current { get; internal set; }
        public GraphicsDevice GraphicsDevice { get; private set; }
    }
}

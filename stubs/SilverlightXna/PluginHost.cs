// Stand-in for the Silverlight 5 browser plug-in, on MonoGame: a Game that opens the window and
// the device, runs the app on its UI-thread dispatcher, turns the keyboard and mouse into input
// events, and raises Draw on each DrawingSurface that asked for a frame. There is no layout, so
// every element fills the plug-in area and gets every input event.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Key = System.Windows.Input.Key;

namespace SilverlightXna
{
    public class PluginHost : Game
    {
        readonly Func<Application> createApp;
        readonly DispatcherSynchronizationContext dispatcher = new DispatcherSynchronizationContext();
        static KeyboardState lastKeys;
        static MouseState lastMouse;
        static bool inside;

        PluginHost(Func<Application> createApp)
        {
            this.createApp = createApp;
            new Microsoft.Xna.Framework.GraphicsDeviceManager(this);
            // The plug-in draws on whether or not its window has the focus.
            InactiveSleepTime = TimeSpan.Zero;
        }

        /// <summary>
        /// Runs the app in the plug-in until the window closes. The calling thread becomes the UI
        /// thread: the app is created, and all its events are raised, on it.
        /// </summary>
        public static void Run(Func<Application> createApp)
        {
            using (var host = new PluginHost(createApp)) host.Run();
        }

        protected override void Initialize()
        {
            base.Initialize();
            System.Windows.Graphics.GraphicsDeviceManager.Current = new System.Windows.Graphics.GraphicsDeviceManager(GraphicsDevice);
            SynchronizationContext.SetSynchronizationContext(dispatcher);
            createApp().RaiseStartup();
        }

        protected override void Update(GameTime gameTime)
        {
            dispatcher.Pump();
            Input(Keyboard.GetState(), Mouse.GetState());
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            foreach (var surface in Elements().OfType<DrawingSurface>().Where(s => s.invalidated).ToArray())
            {
                surface.invalidated = false;
                surface.RaiseDraw(new DrawEventArgs(surface, gameTime.ElapsedGameTime, gameTime.TotalGameTime, GraphicsDevice));
            }
            base.Draw(gameTime);
        }

        /// <summary>
        /// Raises what changed since the last states on every element: keys down and up, entering
        /// and leaving the plug-in area, and, inside it, moves and button presses. The host calls
        /// it every frame with the real states.
        /// </summary>
        public static void Input(KeyboardState keys, MouseState mouse)
        {
            var elements = Elements().ToArray();
            foreach (var k in keys.GetPressedKeys().Except(lastKeys.GetPressedKeys()))
                foreach (var e in elements) e.RaiseKeyDown(ToKey(k));
            foreach (var k in lastKeys.GetPressedKeys().Except(keys.GetPressedKeys()))
                foreach (var e in elements) e.RaiseKeyUp(ToKey(k));

            var p = new System.Windows.Point(mouse.X, mouse.Y);
            var area = System.Windows.Graphics.GraphicsDeviceManager.Current.GraphicsDevice.Viewport.Bounds;
            bool wasInside = inside;
            inside = area.Contains(mouse.X, mouse.Y);
            foreach (var e in elements)
            {
                if (inside && !wasInside) e.RaiseMouseEnter(p);
                if (inside && mouse.Position != lastMouse.Position) e.RaiseMouseMove(p);
                if (inside && mouse.LeftButton != lastMouse.LeftButton)
                {
                    if (mouse.LeftButton == ButtonState.Pressed) e.RaiseMouseLeftButtonDown(p); else e.RaiseMouseLeftButtonUp(p);
                }
                if (inside && mouse.RightButton != lastMouse.RightButton)
                {
                    if (mouse.RightButton == ButtonState.Pressed) e.RaiseMouseRightButtonDown(p); else e.RaiseMouseRightButtonUp(p);
                }
                if (!inside && wasInside) e.RaiseMouseLeave(p);
            }
            lastKeys = keys;
            lastMouse = mouse;
        }

        /// <summary>The root visual and every element under it.</summary>
        static IEnumerable<UIElement> Elements()
        {
            var root = Application.Current == null ? null : Application.Current.RootVisual;
            return root == null ? Enumerable.Empty<UIElement>() : Under(root);
        }

        static IEnumerable<UIElement> Under(UIElement e)
        {
            yield return e;
            foreach (var child in e.LogicalChildren)
                foreach (var d in Under(child)) yield return d;
        }

        /// <summary>MonoGame's key as Silverlight's Key; one Silverlight has not is Key.Unknown.</summary>
        static Key ToKey(Keys k)
        {
            if (k >= Keys.D0 && k <= Keys.D9) return Key.D0 + (k - Keys.D0);
            if (k >= Keys.A && k <= Keys.Z) return Key.A + (k - Keys.A);
            if (k >= Keys.F1 && k <= Keys.F12) return Key.F1 + (k - Keys.F1);
            if (k >= Keys.NumPad0 && k <= Keys.NumPad9) return Key.NumPad0 + (k - Keys.NumPad0);
            switch (k)
            {
                case Keys.Back: return Key.Back;
                case Keys.Tab: return Key.Tab;
                case Keys.Enter: return Key.Enter;
                case Keys.LeftShift: case Keys.RightShift: return Key.Shift;
                case Keys.LeftControl: case Keys.RightControl: return Key.Ctrl;
                case Keys.LeftAlt: case Keys.RightAlt: return Key.Alt;
                case Keys.CapsLock: return Key.CapsLock;
                case Keys.Escape: return Key.Escape;
                case Keys.Space: return Key.Space;
                case Keys.PageUp: return Key.PageUp;
                case Keys.PageDown: return Key.PageDown;
                case Keys.End: return Key.End;
                case Keys.Home: return Key.Home;
                case Keys.Left: return Key.Left;
                case Keys.Up: return Key.Up;
                case Keys.Right: return Key.Right;
                case Keys.Down: return Key.Down;
                case Keys.Insert: return Key.Insert;
                case Keys.Delete: return Key.Delete;
                case Keys.Multiply: return Key.Multiply;
                case Keys.Add: return Key.Add;
                case Keys.Subtract: return Key.Subtract;
                case Keys.Decimal: return Key.Decimal;
                case Keys.Divide: return Key.Divide;
                default: return Key.Unknown;
            }
        }
    }
}

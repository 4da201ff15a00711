/*
 * Hosts an XNA drawing surface inside a Silverlight control and drives a frame loop over a list of
 * scenes. Keyboard and mouse events are written into one XTrigger, which scenes and objects read
 * during each frame. Begin attaches Drawing to the surface's Draw event. Each Draw clears to
 * XBackground, presents the scene that Trigger.Csn selects, records the frame times and asks for
 * the next frame. This repeats until the current key equals ExitKey, and then End detaches the
 * handler.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Graphics;
using System.Windows.Input;
using System.Windows.Media;
using System.Threading;
using Microsoft.Xna.Framework;
namespace XnaCanvas
{
    public partial class XCanvas : UserControl
    {
        SynchronizationContext fSynchronizationContext;
        XSence baseSence = null;
        bool IsRun;
        public XCanvas()
        {
            InitializeComponent();
            InitializeCanvas();
        }
        public XTrigger Trigger { get; private set; }
        void InitializeCanvas()
        {
            // Keys are taken from the application's root visual, so they arrive wherever focus is
            // inside the app. If the root visual is not a Control at construction, no key handlers
            // are attached and CurrentKey never changes.
            Control rc = Application.Current.RootVisual as Control;
            if (rc != null)
            {
                rc.KeyDown += new KeyEventHandler(rc_KeyDown);
                rc.KeyUp += new KeyEventHandler(rc_KeyUp);
            }
            IsRun = false;
            Children = new List<XSence>();
            baseSence = new XSence();
            Trigger = new XTrigger(this);
            // The default scene sits at index 0, which Csn = 0 selects for drawing.
            Children.Add(baseSence);
            Trigger.Csn = 0;
            ExitKey = ExitKey ?? Key.Escape;
            // Captured on the constructing thread so that End can post the handler removal back to
            // it from inside the Draw callback.
            fSynchronizationContext = SynchronizationContext.Current;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Key up also overwrites CurrentKey, so it holds the last released key. After the exit key
        /// is released it still equals ExitKey, which is why Begin resets it.
        /// </summary>
        void rc_KeyUp(object sender, KeyEventArgs e)
        {
            Trigger.CurrentKey = e.Key;
            Trigger.IsKeyDown = false;
        }

        void rc_KeyDown(object sender, KeyEventArgs e)
        {
            Trigger.CurrentKey = e.Key;
            Trigger.IsKeyDown = true;
            Trigger.KeyClickCount++;
        }

        private void UserControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Trigger.IsMouseEnter = true;
        }

        private void UserControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Trigger.IsMouseEnter = false;
        }

        private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Trigger.IsMouseLeftButtonDown = true;
            Trigger.MouseClickCount++;
        }

        private void UserControl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Trigger.IsMouseLeftButtonDown = false;
        }

        private void UserControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.Point point = e.GetPosition(this);
            Trigger.SetMouseLocation(point);
        }

        private void UserControl_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Trigger.IsMouseRightButtonDown = true;
        }

        private void UserControl_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Trigger.IsMouseRightButtonDown = false;
        }
        public void End()
        {
            // Posted rather than run in place because Drawing calls End from inside the Draw
            // event. IsRun turns false only when the posted work runs, so a Begin before then does
            // nothing.
            fSynchronizationContext.Post(state =>
            {
                DrawingSurface.Draw -= Drawing;
                IsRun = false;
            }, null);
        }
        public void Begin()
        {
            if (!IsRun)
            {
                // Cleared so that an exit key left over from the last run does not stop the new
                // loop on its first frame.
                Trigger.CurrentKey = Key.None;
                DrawingSurface.Draw += Drawing;
                // Requests the first Draw; after that, each Drawing call requests the next one.
                DrawingSurface.Invalidate();
                IsRun = true;
            }
        }
        void Drawing(object sender, DrawEventArgs e)
        {
            XSence.Device.Clear(xBackground);
            Children[Trigger.Csn].Apply();
            Trigger.DeltaTime = e.DeltaTime;
            Trigger.TotalTime = e.TotalTime;
            // Set after the scene is presented, so a change to Trigger.Rs shows from the following
            // frame.
            XSence.Device.RasterizerState = Trigger.rs;
            if (Trigger.CurrentKey == ExitKey)
            {
                XSence.Device.Clear(Microsoft.Xna.Framework.Color.Transparent);
                End();
                return;
            }
            e.InvalidateSurface();
        }

        Microsoft.Xna.Framework.Color xBackground;

        public Microsoft.Xna.Framework.Color XBackground
        {
            get { return xBackground; }
            set { xBackground = value; }
        }

        public List<XSence> Children { get; set; }

        public new Brush Background
        {
            get
            {
                return base.Background;
            }

            set
            {
                base.Background = value;
                // Only a solid brush is copied into the XNA clear colour. For example, an opaque
                // red brush gives xBackground R 255, G 0, B 0, A 255, while any other brush keeps
                // the earlier clear colour.
                SolidColorBrush colorB = Background as SolidColorBrush;
                if (colorB != null)
                {
                    xBackground.R = colorB.Color.R;
                    xBackground.G = colorB.Color.G;
                    xBackground.B = colorB.Color.B;
                    xBackground.A = colorB.Color.A;
                }
            }
        }

        public Key? ExitKey { get; set; }
    }
}

/*
 * Shared input and timing state for one XCanvas. The canvas's event handlers and Drawing write it
 * through internal setters, and user code reads it or subscribes to its change events. Each
 * boolean setter raises its event only when the value changes, and does so before storing it, so a
 * handler reading the property still sees the old value. DeltaTime raises FrameRefresh on every
 * frame, while SetMouseLocation raises MouseLocationState after the new point is stored.
 */
using System.Windows.Input;
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace XnaCanvas
{
    public class XTrigger
    {
        bool isMouseRightButtonDown;

        bool isMouseLeftButtonDown;
        bool isMouseEnter;
        bool isKeyDown;
        Key currentKey;
        Vector2 mouseLocatoin;
        System.Windows.Point xpoint;
        TimeSpan deltaTime;
        TimeSpan totalTime;
        int csn;
        int mouseClickCount;
        int keyClickCount;
        /// <summary>
        /// Drawing applies this to the device every frame, so replacing it through Rs swaps the
        /// state for every later frame.
        /// </summary>
        internal RasterizerState rs = new RasterizerState();
        internal XTrigger(XCanvas xc)
        {
            Parent = xc;
        }
        public RasterizerState Rs
        {
            get { return rs; }
            set { rs = value; }
        }
        internal void SetMouseLocation(System.Windows.Point point)
        {
            // Stored before the event is raised, so MouseLocationState handlers read the new
            // point; for example, (12.5, 40) becomes Vector2(12.5f, 40f).
            mouseLocatoin = new Vector2((float)point.X, (float)point.Y);
            if (MouseLocationState != null)
            {
                MouseLocationState(this);
            }
        }
        /// <summary>
        /// 鼠标右键是否按下
        /// </summary>
        public bool IsMouseRightButtonDown
        {
            get
            {
                return isMouseRightButtonDown;
            }

            internal set
            {
                // A second press with no release in between raises nothing. A press after a
                // release raises MouseRightButtonState while IsMouseRightButtonDown still reads
                // false.
                if (MouseRightButtonState != null && isMouseRightButtonDown != value)
                {
                    MouseRightButtonState(this);
                }
                isMouseRightButtonDown = value;
            }
        }
        /// <summary>
        /// 鼠标左键是否按下
        /// </summary>
        public bool IsMouseLeftButtonDown
        {
            get
            {
                return isMouseLeftButtonDown;
            }

            internal set
            {
                if (MouseLeftButtonState != null && isMouseLeftButtonDown != value)
                {
                    MouseLeftButtonState(this);
                }
                isMouseLeftButtonDown = value;
            }
        }
        /// <summary>
        /// 鼠标是否进入到元素中
        /// </summary>
        public bool IsMouseEnter
        {
            get
            {
                return isMouseEnter;
            }

            set
            {
                if (MouseEnterState != null && isMouseEnter != value)
                {
                    MouseEnterState(this);
                }
                isMouseEnter = value;
            }
        }
        /// <summary>
        /// 是否有键按下
        /// </summary>
        public bool IsKeyDown
        {
            get
            {
                return isKeyDown;
            }
            internal set
            {
                // Key down sets CurrentKey before this, so a KeyState handler sees the new key but
                // the previous IsKeyDown value. Repeated key downs with no key up between them
                // raise nothing, because the value stays true.
                if (KeyState != null && isKeyDown != value)
                {
                    KeyState(this);
                }
                isKeyDown = value;
            }
        }
        /// <summary>
        /// 当前按下的键
        /// </summary>
        public Key CurrentKey
        {
            get
            {
                return currentKey;
            }
            internal set
            {
                currentKey = value;
            }
        }
        public System.Windows.Point MouseLocatoin
        {
            // Rebuilt from the stored Vector2 on each read; Point is a struct, so callers get a
            // copy.
            get
            {
                xpoint.X = mouseLocatoin.X;
                xpoint.Y = mouseLocatoin.Y;
                return xpoint;
            }
        }
        public TimeSpan DeltaTime
        {
            get
            {
                return deltaTime;
            }

            internal set
            {
                // Raised before the new value is stored, and Drawing sets TotalTime after
                // DeltaTime, so FrameRefresh handlers read the previous frame's times.
                if (FrameRefresh != null)
                {
                    FrameRefresh(this);
                }
                deltaTime = value;
            }
        }
        public TimeSpan TotalTime
        {
            get
            {
                return totalTime;
            }

            internal set
            {
                totalTime = value;
            }
        }
        /// <summary>
        /// 当前场景的索引
        /// </summary>
        public int Csn
        {
            // Index into XCanvas.Children of the scene that Drawing presents; it must be a valid
            // index or Drawing's list access throws.
            get
            {
                return csn;
            }

            internal set
            {
                csn = value;
            }
        }
        public int MouseClickCount
        {
            // Counts left-button downs, while KeyClickCount counts key downs; neither is reset
            // anywhere in this code.
            get
            {
                return mouseClickCount;
            }
            internal set
            {
                mouseClickCount = value;
            }
        }
        public int KeyClickCount
        {
            get
            {
                return keyClickCount;
            }
            internal set
            {
                keyClickCount = value;
            }
        }
        /// <summary>
        /// Silverlight控件
        /// </summary>
        public XCanvas Parent { get; private set; }

        public event TriggerEventHandler KeyState;
        public event TriggerEventHandler MouseLeftButtonState;
        public event TriggerEventHandler MouseRightButtonState;
        public event TriggerEventHandler MouseEnterState;
        public event TriggerEventHandler MouseLocationState;
        public event TriggerEventHandler FrameRefresh;
    }
}

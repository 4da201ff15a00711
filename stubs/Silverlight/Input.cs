// Stand-in for Silverlight 5's System.Windows.Input: keys and the input event arguments. There is
// no layout, so a mouse position is the same relative to every element.
namespace System.Windows.Input
{
    public enum Key
    {
        None = 0, Back = 1, Tab = 2, Enter = 3, Shift = 4, Ctrl = 5, Alt = 6, CapsLock = 7, Escape = 8,
        Space = 9, PageUp = 10, PageDown = 11, End = 12, Home = 13, Left = 14, Up = 15, Right = 16,
        Down = 17, Insert = 18, Delete = 19,
        D0 = 20, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 30, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1 = 56, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        NumPad0 = 68, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        Multiply = 78, Add = 79, Subtract = 80, Decimal = 81, Divide = 82,
        Unknown = 255
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Public here so a key event can be built directly; Silverlight's KeyEventArgs has no
        /// public constructor and also carries Handled and PlatformKeyCode.
        /// </summary>
        public KeyEventArgs(Key key) { Key = key; }
        public Key Key { get; private set; }
    }
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class MouseEventArgs : RoutedEventArgs
    {
        readonly Point position;
        public MouseEventArgs(Point position) { this.position = position; }
        public Point GetPosition(UIElement relativeTo) { return position; }
    }
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public MouseButtonEventArgs(Point position) : base(position) { }
    }
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

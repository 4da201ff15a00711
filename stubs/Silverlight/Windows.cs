// Stand-in for Silverlight 5's System.Windows core (property system, elements, the app object).
// Silverlight's runtime can't be had here; this holds only the members the libraries, the example
// and the tests call. It has no layout pass, no rendering and no XAML parser.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }
        public object DefaultValue { get; private set; }
    }

    public class DependencyProperty
    {
        internal string Name;
        internal Type PropertyType;
        internal object DefaultValue;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty { Name = name, PropertyType = propertyType, DefaultValue = typeMetadata?.DefaultValue };
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return Register(name, propertyType, ownerType, defaultMetadata);
        }
    }

    public class DependencyObject
    {
        readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object v;
            return values.TryGetValue(dp, out v) ? v : dp.DefaultValue;
        }

        /// <summary>
        /// Stores any value as given: there is no type check and no change notification, whereas
        /// Silverlight's SetValue throws an ArgumentException for a value of the wrong type and
        /// raises the property's changed callback.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            values[dp] = value;
        }
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum FlowDirection { LeftToRight, RightToLeft }

    public struct Point
    {
        public Point(double x, double y) : this() { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }
        public Thickness(double left, double top, double right, double bottom) : this()
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public struct CornerRadius
    {
        public CornerRadius(double uniformRadius) : this() { TopLeft = TopRight = BottomRight = BottomLeft = uniformRadius; }
        public double TopLeft { get; set; }
        public double TopRight { get; set; }
        public double BottomRight { get; set; }
        public double BottomLeft { get; set; }
    }

    public struct FontWeight
    {
        internal int Weight;
    }

    public static class FontWeights
    {
        public static FontWeight ExtraBold { get { return new FontWeight { Weight = 800 }; } }
    }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan) : this() { TimeSpan = timeSpan; HasTimeSpan = true; }
        public TimeSpan TimeSpan { get; private set; }
        public bool HasTimeSpan { get; private set; }
        public override string ToString() { return HasTimeSpan ? TimeSpan.ToString() : "Automatic"; }
    }

    public class PropertyPath
    {
        public PropertyPath(string path) { Path = path; }
        public string Path { get; private set; }
        public override string ToString() { return Path; }
    }

    public class ResourceDictionary : Dictionary<object, object> { }

    /// <summary>
    /// Input events live here as in Silverlight; the Raise… methods stand in for the plug-in,
    /// which raised them itself. The host, or a test, calls them.
    /// </summary>
    public class UIElement : DependencyObject
    {
        public static readonly DependencyProperty OpacityProperty =
            DependencyProperty.Register("Opacity", typeof(double), typeof(UIElement), new PropertyMetadata(1.0));

        internal DependencyObject parent;

        public double Opacity
        {
            get { return (double)GetValue(OpacityProperty); }
            set { SetValue(OpacityProperty, value); }
        }
        public Transform RenderTransform { get; set; }
        public Projection Projection { get; set; }

        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseEventHandler MouseMove;
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event MouseButtonEventHandler MouseRightButtonDown;
        public event MouseButtonEventHandler MouseRightButtonUp;

        public void RaiseKeyDown(Key key) { KeyDown?.Invoke(this, new KeyEventArgs(key)); }
        public void RaiseKeyUp(Key key) { KeyUp?.Invoke(this, new KeyEventArgs(key)); }
        public void RaiseMouseEnter(Point p) { MouseEnter?.Invoke(this, new MouseEventArgs(p)); }
        public void RaiseMouseLeave(Point p) { MouseLeave?.Invoke(this, new MouseEventArgs(p)); }
        public void RaiseMouseMove(Point p) { MouseMove?.Invoke(this, new MouseEventArgs(p)); }
        public void RaiseMouseLeftButtonDown(Point p) { MouseLeftButtonDown?.Invoke(this, new MouseButtonEventArgs(p)); }
        public void RaiseMouseLeftButtonUp(Point p) { MouseLeftButtonUp?.Invoke(this, new MouseButtonEventArgs(p)); }
        public void RaiseMouseRightButtonDown(Point p) { MouseRightButtonDown?.Invoke(this, new MouseButtonEventArgs(p)); }
        public void RaiseMouseRightButtonUp(Point p) { MouseRightButtonUp?.Invoke(this, new MouseButtonEventArgs(p)); }

        /// <summary>The elements directly under this one, for the host's input and for DataContext.</summary>
        public virtual IEnumerable<UIElement> LogicalChildren { get { yield break; } }

        internal void Adopt(UIElement child)
        {
            if (child == null) return;
            if (child.parent != null)
                throw new InvalidOperationException("Element is already the child of another element.");
            child.parent = this;
            (child as FrameworkElement)?.RefreshContextBindings();
        }

        internal static void Release(UIElement child)
        {
            if (child != null) child.parent = null;
        }
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty HeightProperty =
            DependencyProperty.Register("Height", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));

        object dataContext;
        bool hasDataContext;
        readonly List<Tuple<DependencyProperty, Binding>> contextBindings = new List<Tuple<DependencyProperty, Binding>>();

        public double Width
        {
            get { return (double)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }
        public double Height
        {
            get { return (double)GetValue(HeightProperty); }
            set { SetValue(HeightProperty, value); }
        }
        public string Name { get; set; }
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public FlowDirection FlowDirection { get; set; }
        public DependencyObject Parent { get { return parent; } }

        /// <summary>Inherited from the parent unless set here, as in Silverlight.</summary>
        public object DataContext
        {
            get
            {
                if (hasDataContext) return dataContext;
                var p = parent as FrameworkElement;
                return p == null ? null : p.DataContext;
            }
            set
            {
                dataContext = value;
                hasDataContext = true;
                RefreshContextBindings();
            }
        }

        /// <summary>
        /// Sets the property once from the binding's Source (the DataContext when it has none) at
        /// its Path, where the value fits the property's type. A binding without Source is applied
        /// again when the DataContext changes.
        /// </summary>
        public void SetBinding(DependencyProperty dp, Binding binding)
        {
            // Unlike Silverlight, nothing in the source is watched afterwards: a change raised
            // through INotifyPropertyChanged never reaches the property. A second SetBinding on
            // the same property does not replace the first one; both stay in contextBindings and
            // are applied in order, so the later one wins.
            if (binding.Source == null) contextBindings.Add(Tuple.Create(dp, binding));
            Apply(dp, binding);
        }

        void Apply(DependencyProperty dp, Binding binding)
        {
            object value = binding.Source ?? DataContext;
            if (binding.Source == null && value == null) return;
            if (binding.Path != null && !string.IsNullOrEmpty(binding.Path.Path))
            {
                foreach (var name in binding.Path.Path.Split('.'))
                {
                    var pi = value == null ? null : value.GetType().GetProperty(name);
                    if (pi == null) return;
                    value = pi.GetValue(value, null);
                }
            }
            // A value whose type does not fit the property is dropped without conversion, and a
            // null fits only reference types. Silverlight's binding engine would first try to
            // convert the value.
            if (value == null ? !dp.PropertyType.IsValueType : dp.PropertyType.IsInstanceOfType(value))
                SetValue(dp, value);
        }

        internal void RefreshContextBindings()
        {
            foreach (var b in contextBindings) Apply(b.Item1, b.Item2);
            foreach (var child in LogicalChildren)
                (child as FrameworkElement)?.RefreshContextBindings();
        }
    }

    public class StartupEventArgs : EventArgs { }
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    /// <summary>The app object. The plug-in host creates it and calls RaiseStartup.</summary>
    public class Application
    {
        public Application() { Current = this; }
        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public event StartupEventHandler Startup;
        public void RaiseStartup() { Startup?.Invoke(this, new StartupEventArgs()); }
    }
}

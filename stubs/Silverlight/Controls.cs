// Stand-in for Silverlight 5's System.Windows.Controls and System.Windows.Shapes: the panels and
// controls the libraries build, with their Parent rules. No layout pass and no rendering.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }
    public enum GridUnitType { Auto, Pixel, Star }

    public struct GridLength
    {
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }
        public GridLength(double value, GridUnitType type) : this() { Value = value; GridUnitType = type; }
        public double Value { get; private set; }
        public GridUnitType GridUnitType { get; private set; }
        public bool IsStar { get { return GridUnitType == GridUnitType.Star; } }
        public override string ToString() { return IsStar ? Value + "*" : Value.ToString(); }
    }

    public class RowDefinition { public GridLength Height { get; set; } = new GridLength(1, GridUnitType.Star); }
    public class ColumnDefinition { public GridLength Width { get; set; } = new GridLength(1, GridUnitType.Star); }

    /// <summary>Sets each added element's parent and clears it on removal; a second parent throws.</summary>
    public class UIElementCollection : Collection<UIElement>
    {
        readonly UIElement owner;
        internal UIElementCollection(UIElement owner) { this.owner = owner; }

        protected override void InsertItem(int index, UIElement item)
        {
            owner.Adopt(item);
            base.InsertItem(index, item);
        }
        protected override void SetItem(int index, UIElement item)
        {
            owner.Adopt(item);
            UIElement.Release(this[index]);
            base.SetItem(index, item);
        }
        protected override void RemoveItem(int index)
        {
            UIElement.Release(this[index]);
            base.RemoveItem(index);
        }
        protected override void ClearItems()
        {
            foreach (var item in this) UIElement.Release(item);
            base.ClearItems();
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; private set; }
        public Brush Background { get; set; }
        /// <summary>
        /// Silverlight's elements expose no public LogicalChildren; in this stub, it is how the
        /// tree is walked.
        /// </summary>
        public override IEnumerable<UIElement> LogicalChildren { get { return Children; } }
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = Attached("Row", 0);
        public static readonly DependencyProperty ColumnProperty = Attached("Column", 0);
        public static readonly DependencyProperty RowSpanProperty = Attached("RowSpan", 1);
        public static readonly DependencyProperty ColumnSpanProperty = Attached("ColumnSpan", 1);

        static DependencyProperty Attached(string name, int defaultValue)
        {
            return DependencyProperty.RegisterAttached(name, typeof(int), typeof(Grid), new PropertyMetadata(defaultValue));
        }

        public Grid()
        {
            RowDefinitions = new List<RowDefinition>();
            ColumnDefinitions = new List<ColumnDefinition>();
        }
        /// <summary>
        /// These are plain lists here, where Silverlight uses RowDefinitionCollection and
        /// ColumnDefinitionCollection.
        /// </summary>
        public List<RowDefinition> RowDefinitions { get; private set; }
        public List<ColumnDefinition> ColumnDefinitions { get; private set; }

        public static void SetRow(FrameworkElement element, int value) { element.SetValue(RowProperty, value); }
        public static int GetRow(FrameworkElement element) { return (int)element.GetValue(RowProperty); }
        public static void SetColumn(FrameworkElement element, int value) { element.SetValue(ColumnProperty, value); }
        public static int GetColumn(FrameworkElement element) { return (int)element.GetValue(ColumnProperty); }
        public static void SetRowSpan(FrameworkElement element, int value) { element.SetValue(RowSpanProperty, value); }
        public static int GetRowSpan(FrameworkElement element) { return (int)element.GetValue(RowSpanProperty); }
        public static void SetColumnSpan(FrameworkElement element, int value) { element.SetValue(ColumnSpanProperty, value); }
        public static int GetColumnSpan(FrameworkElement element) { return (int)element.GetValue(ColumnSpanProperty); }
    }

    public class Border : FrameworkElement
    {
        UIElement child;
        public UIElement Child
        {
            get { return child; }
            set
            {
                if (value == child) return;
                Adopt(value);
                Release(child);
                child = value;
            }
        }
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public override IEnumerable<UIElement> LogicalChildren { get { if (child != null) yield return child; } }
    }

    public class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TextBlock), new PropertyMetadata(""));
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public double FontSize { get; set; } = 11;
        public FontWeight FontWeight { get; set; }
        public Brush Foreground { get; set; }
    }

    /// <summary>
    /// Empty here, while Silverlight's Image has Source and Stretch.
    /// </summary>
    public class Image : FrameworkElement { }

    public class Control : FrameworkElement
    {
        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register("Background", typeof(Brush), typeof(Control), new PropertyMetadata(null));
        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(Brush), typeof(Control), new PropertyMetadata(null));

        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }
        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }
        /// <summary>
        /// A plain property here, unlike Background and Foreground above; in Silverlight,
        /// BorderBrush is a dependency property as well.
        /// </summary>
        public Brush BorderBrush { get; set; }
    }

    public class UserControl : Control
    {
        UIElement content;
        public UIElement Content
        {
            get { return content; }
            set
            {
                if (value == content) return;
                Adopt(value);
                Release(content);
                content = value;
            }
        }
        public override IEnumerable<UIElement> LogicalChildren { get { if (content != null) yield return content; } }
    }

    public class ContentControl : Control
    {
        object content;
        public object Content
        {
            get { return content; }
            set
            {
                if (value == content) return;
                Adopt(value as UIElement);
                Release(content as UIElement);
                content = value;
            }
        }
        public override IEnumerable<UIElement> LogicalChildren { get { if (content is UIElement) yield return (UIElement)content; } }
    }

    /// <summary>RaiseClick stands in for the plug-in's click on the button.</summary>
    public class ButtonBase : ContentControl
    {
        /// <summary>
        /// Silverlight declares ButtonBase abstract and places it in
        /// System.Windows.Controls.Primitives; here it is concrete and sits in
        /// System.Windows.Controls.
        /// </summary>
        public event RoutedEventHandler Click;
        public void RaiseClick() { Click?.Invoke(this, new RoutedEventArgs()); }
    }

    /// <summary>
    /// This lacks the NavigateUri and TargetName that Silverlight's HyperlinkButton has.
    /// </summary>
    public class HyperlinkButton : ButtonBase { }
}

namespace System.Windows.Shapes
{
    /// <summary>
    /// Only Fill and Stroke are here; Silverlight's Shape also has StrokeThickness and Stretch,
    /// among others.
    /// </summary>
    public class Shape : FrameworkElement
    {
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(Brush), typeof(Shape), new PropertyMetadata(null));
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(Shape), new PropertyMetadata(null));

        public Brush Fill
        {
            get { return (Brush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }
        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }
    }

    public class Rectangle : Shape { }
    public class Ellipse : Shape { }
}

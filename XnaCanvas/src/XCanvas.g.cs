using System.Windows.Controls;

namespace XnaCanvas
{
    /// <summary>
    /// What Silverlight's build generated from XCanvas.xaml: the DrawingSurface becomes the Content
    /// and the handlers named in the XAML are wired up. Loaded="UserControl_Loaded" is left out:
    /// nothing raises Loaded here, and the handler is empty.
    /// </summary>
    public partial class XCanvas
    {
        internal DrawingSurface DrawingSurface;
        bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded) return;
            _contentLoaded = true;
            DrawingSurface = new DrawingSurface { Name = "DrawingSurface" };
            Content = DrawingSurface;
            MouseEnter += UserControl_MouseEnter;
            MouseLeave += UserControl_MouseLeave;
            MouseLeftButtonDown += UserControl_MouseLeftButtonDown;
            MouseLeftButtonUp += UserControl_MouseLeftButtonUp;
            MouseMove += UserControl_MouseMove;
            MouseRightButtonDown += UserControl_MouseRightButtonDown;
            MouseRightButtonUp += UserControl_MouseRightButtonUp;
        }
    }
}

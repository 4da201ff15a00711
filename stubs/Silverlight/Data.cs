// Stand-in for Silverlight 5's System.Windows.Data: a Binding is a description that
// FrameworkElement.SetBinding applies once (see Windows.cs).
namespace System.Windows.Data
{
    public enum BindingMode { OneWay, OneTime, TwoWay }

    public class Binding
    {
        public Binding() { }
        public Binding(string path) { Path = new PropertyPath(path); }
        public PropertyPath Path { get; set; }
        public object Source { get; set; }
        public BindingMode Mode { get; set; }
    }
}

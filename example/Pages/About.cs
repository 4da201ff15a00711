using System.Windows.Controls;
using System.Windows.Data;

namespace Pages
{
    /// <summary>
    /// Shows its view model's Text.
    /// </summary>
    public class About : UserControl
    {
        public About()
        {
            var text = new TextBlock();
            text.SetBinding(TextBlock.TextProperty, new Binding("Text"));
            Content = text;
        }
    }
}

using System.Windows.Controls;
using System.Windows.Data;

namespace Pages
{
    /// <summary>
    /// The start page: shows its view model's Title.
    /// </summary>
    public class Home : UserControl
    {
        public Home()
        {
            var title = new TextBlock { FontSize = 20 };
            title.SetBinding(TextBlock.TextProperty, new Binding("Title"));
            Content = title;
        }
    }
}

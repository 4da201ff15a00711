/*
 * Wraps each page loaded into this area in a grid with a thin bar of three buttons above it, and
 * lets those buttons move the wrapper out of the area or bring it back. The override builds the
 * wrapper and keeps it in g, which all three click handlers act on. A button can only be clicked
 * once g exists, since the buttons are shown only inside it. Restore reloads g through the base
 * method so it is not wrapped a second time.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Evbezo;
namespace CaseMap
{
    public class Area2:Area
    {
        HyperlinkButton fullScreenButton = new HyperlinkButton() { Width=15,Height=15,Content="x" };//全屏
        HyperlinkButton fillButton = new HyperlinkButton() { Width=15,Height=15,Content="+"}; //满屏
        HyperlinkButton restoreButton = new HyperlinkButton() { Width = 15, Height = 15, Content = "-" }; 
        FrameworkElement fe;
        Grid g;
        /// <summary>
        /// The handlers are attached once here; the same three buttons are moved into each new
        /// wrapper, so they are never re-created or subscribed again.
        /// </summary>
        public Area2()
        {
            fullScreenButton.Click += new RoutedEventHandler(fullScreenButton_Click);
            fillButton.Click += new RoutedEventHandler(fillButton_Click);
            restoreButton.Click += new RoutedEventHandler(restoreButton_Click);//点击缩减
            
        }

        /// <summary>
        /// Takes g back from the root area, where the fill button put it, and loads it through the
        /// base method, skipping the override so no second button bar is added.
        /// </summary>
        void restoreButton_Click(object sender, RoutedEventArgs e)//还原
        {
            Layout.Current.layoutroot.Children.Remove(g);
            g.Independent();
            base.LoadContentToClearLayer(g);
        }

        void fillButton_Click(object sender, RoutedEventArgs e)//满屏
        {
            g.Independent();
            Children.Clear();
            // Unlike the full-screen handler, the wrapper taken out of this area is then shown in
            // the root area's former layer.
            Layout.Current.layoutroot.LoadContentToFormerLayer(g);
        }

        void fullScreenButton_Click(object sender, RoutedEventArgs e)//全屏
        {
            g.Independent();
            Children.Clear();
        }
        public override void LoadContentToClearLayer(FrameworkElement fe,object vm=null)
        {
            g = PackageContent(fe);
            base.LoadContentToClearLayer(g,vm);

        }
        Grid PackageContent(FrameworkElement fe)
        {
            // The buttons, and a page loaded before, still sit in the previous wrapper; an element
            // with a parent can't be added again.
            fullScreenButton.Independent(); fillButton.Independent(); restoreButton.Independent();
            fe.Independent();
            Grid g = new Grid();
            // Row 0 is fixed at 15, the same as the button height; row 1 takes all remaining space
            // for the page.
            g.RowDefinitions.Add(new RowDefinition() { Height=new GridLength (15)});
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1,GridUnitType.Star) });
            // RightToLeft flow in a horizontal panel puts the first button, x, at the right edge,
            // with + and - to its left.
            g.Children.Add(new StackPanel()
            {

                Background=((Brushs)40).ToBrush(),
                FlowDirection=FlowDirection.RightToLeft,
                Orientation=Orientation.Horizontal,
                Children = 
                {
                    fullScreenButton,fillButton,restoreButton
                }
            }.SetRow(0));
             g.Children.Add((this.fe=fe).SetRow (1));
            return g;
         }
    }
}

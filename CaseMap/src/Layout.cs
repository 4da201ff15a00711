/*
 * Builds the screen as a tree of Area panels: each scheme splits one existing area and stores the
 * pieces in public fields that other code reads by name. Schemes stack. The under splits need
 * BaseLayout, DetailNavigateLayout needs navigate, and TabContentLayout needs content. Each scheme
 * first builds its missing parent with default sizes. A parent is rebuilt only when its field is
 * null, so Reset nulls those fields and the next scheme starts again from layoutroot. One shared
 * instance is reached through Current, and Map compares against its fields to pair areas with
 * models.
 */
using ArithCollect;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Media;
using Evbezo;
namespace CaseMap
{
    public class Layout
    {
        UserControl container;
        internal UserControl Container
        {
            get { return container; }
            // Setting the container makes backgrountpanel its only content, replacing whatever it
            // showed before; a previous container gives the panel up first.
            set
            {
                // A null value throws when its Content is set below, so the setter needs a real
                // control.
                if (container != null && container != value) container.Content = null;
                container = value;
                container.Content = backgrountpanel;
            }
        }
        /// <summary>
        /// Outermost panel put into the container; it holds only layoutroot, and its background is
        /// the one the Background property reads and writes, separate from layoutroot's own.
        /// </summary>
        public Area backgrountpanel;

        public Area layoutroot;
        public Area title,mainline,under,under2;
        //===
        public Area content;
        public Area navigate,secondline,userarea,thirdline,navigate2;
        //====
        public Area leftcontent, rightcontent;
        //下面的是顶级容器两侧都有区域的
        public Area tabpanel, content2;
        /// <summary>
        /// Splits layoutroot into three rows: title gets topbar, mainline gets topbarline (35 and
        /// 12 by default), and under gets the rest. The pieces are read back by position, in the
        /// order they were added.
        /// </summary>
        public void BaseLayout(double topbar = 35, double topbarline = 12)
        {
            layoutroot.RemoveAll();
            layoutroot.AddRow(
                new Area(topbar, Orientation.Vertical),new Area(topbarline, Orientation.Vertical), new Area());
            title = layoutroot[0];
            mainline = layoutroot[1];
            under = layoutroot[2];
        }
        public void TabUnderLayout(double tabheight=25,bool isArea2=true,double topbar = 35, double topbarline = 12)
        {
            if (under == null) BaseLayout(topbar, topbarline);
            under.RemoveAll();
            // With isArea2 the lower part is an Area2, so pages loaded into under2 get the button
            // bar; tabpanel is also written by TabContentLayout, and the later call wins.
            if (isArea2) under.AddRow(new Area(tabheight, Orientation.Vertical), new Area2());
            else under.AddRow(new Area(tabheight, Orientation.Vertical),  new Area());
            tabpanel = under[0];
            under2 = under[1];
        }
        public void BinaryUnderLayout(double leftrightline=6,bool isArea2=true,double topbar = 35, double topbarline = 12)
        {
            if (under == null) BaseLayout(topbar, topbarline);//数字有调整的需要，35
            under.RemoveAll();
            // Three columns: leftcontent, a divider of leftrightline width, and rightcontent; only
            // the right one becomes an Area2. secondline is shared with SimpleNavigateLayout, so
            // whichever ran last owns it.
            if (isArea2) under.AddColum(new Area(), new Area(leftrightline, Orientation.Horizontal), new Area2());
            else under.AddColum(new Area(), new Area(leftrightline, Orientation.Horizontal),  new Area());
            leftcontent = under[0];
            secondline = under[1];
            rightcontent = under[2];

        }
        /// <summary>
        /// 布局方案，填入左侧容器所需的宽度（下层的布局需要重新使用）leftpanel: 
        /// </summary>
        /// <param name="leftpanel"></param>
        public void SimpleNavigateLayout(double leftpanel=220, double linewidth = 6, bool isArea2 = true, double topbar = 35, double topbarline = 12)
        {
            // Same three-column split as BinaryUnderLayout, but the left column gets a fixed
            // leftpanel width (220 by default) and the pieces land in navigate, secondline and
            // content.
            if (under == null) BaseLayout(topbar, topbarline);//数字有调整的需要，35
            under.RemoveAll();
            if (isArea2) under.AddColum(new Area(leftpanel, Orientation.Horizontal), 
                new Area(linewidth, Orientation.Horizontal), new Area2());
            else under.AddColum(new Area(leftpanel, Orientation.Horizontal), 
                new Area(linewidth, Orientation.Horizontal),  new Area());
            navigate = under[0];
            secondline = under[1];
            content = under[2];
        }
        /// <summary>
        /// 从右侧容器中四分，左侧为下侧的导航布局
        /// </summary>
        public void DetailNavigateLayout(double leftpaneldetilheight=240,double lineheight=3)//240或者250，3
        {
            // Builds the navigate split with all default arguments if it is missing; that call in
            // turn builds the base layout if under is also null.
            if(navigate==null)SimpleNavigateLayout();
            navigate.RemoveAll();
            // navigate is cut into userarea on top, a thirdline divider, and navigate2 taking the
            // rest.
            navigate.AddRow(new Area(leftpaneldetilheight, Orientation.Vertical),
                new Area(lineheight,Orientation.Vertical), 
                new Area());
            userarea = navigate[0];
            thirdline = navigate[1];
            navigate2 = navigate[2];
        }
        /// <summary>
        /// 从下侧容器中四分，上侧为布局的简单tab布局
        /// </summary>
        public void TabContentLayout(double navbarheight=32,bool isArea2=true, double leftpanel = 220, double linewidth = 6, double topbar = 35, double topbarline = 12)//32
        {
            // Only here are the caller's sizes passed down to SimpleNavigateLayout; they are
            // ignored when content already exists.
            if(content==null)SimpleNavigateLayout(leftpanel,linewidth,isArea2,topbar,topbarline);
            content.RemoveAll();
            if (isArea2) content.AddRow(new Area(navbarheight, Orientation.Vertical), new Area2());
            else content.AddRow(new Area(navbarheight, Orientation.Vertical), new Area());
            tabpanel = content[0];
            content2 = content[1];
        }
        /// <summary>
        /// 每次调用方案为第一个进行调用
        /// </summary>
        public void Reset(double leftright = 30d, double topbottom = 10, double opacity = 0.85, Brush b = null)
        {
            // The same leftright value goes on both sides and topbottom on top and bottom, so the
            // defaults give a Thickness of 30, 10, 30, 10.
            layoutroot.Margin = new Thickness(leftright, topbottom, leftright, topbottom);
            layoutroot.Opacity = opacity;
            layoutroot.Background = b ?? new SolidColorBrush(Colors.White);
            layoutroot.RemoveAll();
            // The areas just removed are forgotten, so the next layout builds on layoutroot again.
            under = navigate = content = null;
        }
        /// <summary>
        /// Builds only the two fixed panels; under, navigate and content start null, so the first
        /// scheme called also builds its parents.
        /// </summary>
        public Layout(double leftright = 30d, double topbottom = 10, double opacity = 0.85, Brush b = null)
        {
            layoutroot =new Area()
            {
               Margin=new Thickness(leftright,topbottom,leftright,topbottom),
                Opacity=opacity,
                Background =b??new SolidColorBrush(Colors.White)
            };//层级容器
            backgrountpanel = new Area()
            {
                 Margin=new Thickness(0),
                 HorizontalAlignment=HorizontalAlignment.Stretch,
                 VerticalAlignment=VerticalAlignment.Stretch,
            };
            backgrountpanel.Children.Add(layoutroot);
        }
        public Brush Background
        {
            get
            {
                return backgrountpanel.Background;
            }
            set
            {
                backgrountpanel.Background = value;
            }
        }
        static Layout _obj;
        /// <summary>
        /// Created on first access with the default constructor arguments; Map and Area2 reach the
        /// layout only through this instance.
        /// </summary>
        public static Layout Current
        {
            get 
            {
                if (_obj == null) _obj = new Layout();
                return _obj; 
            }
        }
    }
}

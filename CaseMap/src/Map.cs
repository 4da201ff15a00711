/*
 * Keeps one model object for each named area of the shared Layout and loads pages into those
 * areas. Navigate asks the MudelManager for a page by package and page name and gives it the model
 * as DataContext. It then loads the page into the target area and stores the model in the slot
 * paired with that area. The two indexers translate between slot and area by reference comparison
 * against Layout.Current's fields, so they follow whatever areas the current scheme has created. A
 * BagException from loading is caught and filled with the call's arguments so it can be replayed
 * through its Invoke.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Evbezo;
using System.Reflection;
using ArithCollect;
namespace CaseMap
{
    public class Map
    {
        /*一般格式为1：Controller:xap Name:类名(当参数化的时候可就用接口名X命名，或者一个约定俗成的名字，
         * 一般为基类) Model:page ,
         * 2：Controller经常与Layout相关，但Layout只可以提供Area，相关参量可以直接取
           Model Controller 经常与vms绑定，也基本取地址，给area用
         * 3：Layout与Controller一般不直接交换信息，无论是静态还是动态，尽量
         * 使它们没有地址交换，以保证独立性     
         * 4：一个Controller不可以输入一个Area作为其模型（指分层），因为这两个之韵根本 
         * 没有什么关系      
        */
        public object layoutrootmodel;//容器
        /// <summary>
        /// Each slot pairs with the Layout field of matching name through the two indexers, e.g.
        /// undermodel2 with under2; toolwindowmodel has no area.
        /// </summary>
        public object titlemodel, mainlinemodel, undermodel,undermodel2;
        //===
        public object contentmodel;
        public object navigatemodel,secondlinemodel,userareamodel,thirdlinemodel,navigate2model;
        //====
        public object leftcontentmodel, rightcontentmodel,toolwindowmodel;
        public object tabpanelmodel,content2model;
        static Map _obj;
        public static Map Current
        {
            get
            {
                if (_obj == null) _obj = new Map();
                return _obj;
            }
        }
        /// <summary>
        /// Created once per Map; ReLoad resets it in place, so MudelMangage keeps returning the
        /// same instance.
        /// </summary>
        MudelManager mm;
        public MudelManager MudelMangage
        {
            get
            {
                return mm;
            }
        }
        public Map()
        {
            mm = new MudelManager();
        }
        /// <summary>
        /// Returns the area of the first slot, in the order tested below, that holds the very same
        /// object; the result is null when nothing matches or when the toolwindow slot matches.
        /// </summary>
        public Area this[object inp]
        {
        //无法提供编辑器工具的布局
            get
            {
                Area a=null;
                // Comparison is by reference, so a null input matches the first slot still null;
                // e.g. with content2model unset, passing null returns Layout.Current.content2. If
                // one model sits in two slots, the earlier test wins.
                if (inp == content2model) a=Layout.Current.content2;
                else if (inp == contentmodel) a=Layout.Current.content;
                else if (inp == tabpanelmodel) a=Layout.Current.tabpanel;
                else if (inp == layoutrootmodel) a=Layout.Current.layoutroot;
                else if (inp == leftcontentmodel) a=Layout.Current.leftcontent;
                else if (inp == mainlinemodel) a=Layout.Current.mainline;
                else if (inp == navigate2model) a=Layout.Current.navigate2;
                else if (inp == navigatemodel) a=Layout.Current.navigate;
                else if (inp == rightcontentmodel) a=Layout.Current.rightcontent;
                else if (inp == secondlinemodel) a=Layout.Current.secondline;
                else if (inp == thirdlinemodel) a=Layout.Current.thirdline;
                else if (inp == titlemodel) a=Layout.Current.title;
                else if (inp == toolwindowmodel) { }
                else if (inp == undermodel) a=Layout.Current.under;
                else if (inp == userareamodel) a=Layout.Current.userarea;
                else if (inp == undermodel2) a=Layout.Current.under2;
                return a;
            }
        }
        /// <summary>
        /// Reverse lookup: compares the area with Layout.Current's fields and reads or writes the
        /// paired slot. An area not found reads as null, and a write to it is dropped.
        /// </summary>
        public object this[Area area]
        {
            get
            {
                object a=null;
                if (area == Layout.Current.content) a=contentmodel;
                else if (area == Layout.Current.content2) a=content2model;
                else if (area == Layout.Current.tabpanel) a=tabpanelmodel;
                else if (area == Layout.Current.layoutroot) a=layoutrootmodel;
                else if (area == Layout.Current.leftcontent) a=leftcontentmodel;
                else if (area == Layout.Current.mainline) a=mainlinemodel;
                else if (area == Layout.Current.navigate) a=navigatemodel;
                else if (area == Layout.Current.navigate2) a=navigate2model;
                else if (area == Layout.Current.rightcontent) a=rightcontentmodel;
                else if (area == Layout.Current.secondline) a=secondlinemodel;
                else if (area == Layout.Current.thirdline) a=thirdlinemodel;
                else if (area == Layout.Current.title) a=titlemodel;
                else if (area == Layout.Current.under) a=undermodel;
                else if (area == Layout.Current.userarea) a=userareamodel;
                else if (area == Layout.Current.under2) a=undermodel2;
                return a;
            }//尽可能不要使用此函数
            // Only Navigate writes through this; a null area matches the first Layout field that
            // is still null, and its model goes into that slot.
            private set
            {
                if (area == Layout.Current.content) contentmodel=value;
                else if (area == Layout.Current.content2) content2model=value;
                else if (area == Layout.Current.tabpanel) tabpanelmodel=value;
                else if (area == Layout.Current.layoutroot) layoutrootmodel=value;
                else if (area == Layout.Current.leftcontent) leftcontentmodel=value;
                else if (area == Layout.Current.mainline) mainlinemodel=value;
                else if (area == Layout.Current.navigate) navigatemodel=value;
                else if (area == Layout.Current.navigate2) navigate2model=value;
                else if (area == Layout.Current.rightcontent) rightcontentmodel=value;
                else if (area == Layout.Current.secondline) secondlinemodel=value;
                else if (area == Layout.Current.thirdline) thirdlinemodel=value;
                else if (area == Layout.Current.title) titlemodel=value;
                else if (area == Layout.Current.under) undermodel=value;
                else if (area == Layout.Current.userarea) userareamodel=value;
                else if (area == Layout.Current.under2) undermodel2=value;
            }//尽可能不要使用此函数
        }
        /// <summary>
        /// Puts the layout's background panel into the container and colours it with the given
        /// Brushs value, cyan by default.
        /// </summary>
        public void Initialize(UserControl container, Brushs background=Brushs.Cyan)
        {
            Layout.Current.Container = container;
            Layout.Current.Background = background.ToBrush();
        }
        /// <summary>
        /// Runs each navigation in array order; a later one aimed at the same area replaces the
        /// earlier model in its slot.
        /// </summary>
        public void Navigates(params Tople<string, string, Area, object>[] nvps)
        {
            foreach (var x in nvps)
                Navigate(x.Item1, x.Item2, x.Item3, x.Item4);
        }
        /// <summary>
        /// Packs the four Navigate arguments, in the order package, page, area, model, for
        /// Navigates and ReLoad.
        /// </summary>
        public static Tople<string, string, Area, object> Navh(string xap, string page, Area area, object vm)
        {
            return Tople.C(xap, page, area, vm);
        }
        /// <summary>
        /// Rebuilds only the base layout and resets the page manager, keeping its registered
        /// packages, which load again; the model slots are not cleared here.
        /// </summary>
        public void ReLoad(UserControl container, params Tople<string, string, Area, object>[] nvps)
        {
            Layout.Current.Container = container;
            Layout.Current.BaseLayout();
            // The package names are copied into an array before Reset, so ConfigXaps receives them
            // whatever Reset does to bags.
            var xaps = new string[mm.bags.Count];
            mm.bags.Keys.CopyTo(xaps, 0);
            mm.Reset();
            mm.ConfigXaps(xaps);
            foreach (var x in nvps) Navigate(x.Item1, x.Item2, x.Item3, x.Item4);
        }
        private void ClearModel()
        {
            layoutrootmodel = null;
            titlemodel = null;
            mainlinemodel = null;
            undermodel = null;
            undermodel2 = null;
            //content
            contentmodel = null;
            navigatemodel = null;
            secondlinemodel = null;
            userareamodel = null;
            thirdlinemodel = null;
            navigate2model = null;
            //other
            leftcontentmodel = null;
            rightcontentmodel = null;
            toolwindowmodel = null;
            tabpanelmodel = null;
            content2model = null;
        }
        /// <summary>
        /// The model is stored in the area's slot even when the area is null; in that case no page
        /// is loaded.
        /// </summary>
        public void Navigate(string xap, string page, Area area, object vm = null)
        {
            try
            {
                // dynamic lets DataContext be set on whatever type GetPage returns, resolved at
                // run time.
                dynamic val = mm.GetPage(xap, page);
                val.DataContext = vm;
                if (area != null && val != null)
                {
                    area.LoadContentToClearLayer(val);//页面有一个area，用于层级管理
                    //上面是最初的加载，没有层次，这个地方的area和vm是配对的，这种方式不会执行其content，
                    //这时候如果访问vm.area为null
                }
                //整个应用的唯一地址入口，在任何其他地址都是不存在，nemo中，可以任意替换和交换
                //这个位置的页面容器，包括模型在任何情况下都不应该表现在编辑器上，编辑器只关心其中的内容content，
                //两两对应进行搜索和推导
                this[area] = vm;//邦定主模型
            }
            catch (BagException e)
            {
                // The exception is not rethrown: it keeps this Map, this method and the four
                // arguments, so calling its Invoke later repeats the same Navigate. GetMethod can
                // look it up by name because Navigate has a single overload.
                e.Record(this, GetType().GetMethod("Navigate"), new object[] { xap, page, area, vm });
            }
        }
        public string JumpId { get; set; }
        public event Action<object, string, string> JumpTo;
        /// <summary>
        /// Re-initializes the container and background, then raises JumpTo with this Map, the id
        /// and the message if anything subscribed; JumpId is neither set nor read here.
        /// </summary>
        public void Jump(UserControl root,string id,string msg,Brushs background=Brushs.Cyan)
        {
            Initialize(root,background);
            if (JumpTo != null) JumpTo(this, id, msg);
        }
    }
}

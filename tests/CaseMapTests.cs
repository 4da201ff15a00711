/*
 * Checks the CaseMap layout and navigation layer against one shared UserControl container. Before
 * each test the page manager is reset and a base layout plus a simple navigate layout become the
 * current ones. Layout tests compare grid row and column sizes and which areas sit in which cells.
 * The Area2 test drives the wrapper strip's buttons. Navigation tests register a package,
 * navigate, then pump the dispatcher context installed as the thread's synchronization context, so
 * the loaded page appears and Map's indexer can be checked both ways: area to model and model to
 * area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using CaseMap;
using Evbezo;
using Xunit;

public class CaseMapTests
{
    // One root for the whole run, as an app has one RootVisual.
    static readonly UserControl Root = new UserControl();

    /// <summary>
    /// Installed as the thread's synchronization context by the constructor. Tests call Pump on it
    /// so that deferred package loads and replayed navigations finish before they assert.
    /// </summary>
    readonly DispatcherSynchronizationContext ui = new DispatcherSynchronizationContext();

    /// <summary>
    /// xUnit makes a new instance for each test, so this sequence runs before every one. The
    /// current layout is rebuilt on the same static Root each time.
    /// </summary>
    public CaseMapTests()
    {
        SynchronizationContext.SetSynchronizationContext(ui);
        // Resetting first means GetView finds no page left by an earlier test. It also lets
        // ConfigXaps("Pages") register again without the duplicate-name ArgumentException.
        Map.Current.MudelMangage.Reset();
        Map.Current.Initialize(Root);
        Layout.Current.BaseLayout();
        Layout.Current.SimpleNavigateLayout();
    }

    /// <summary>
    /// A star row reads as -1, so a whole row set such as 35, 12, star compares in one assertion as
    /// {35, 12, -1}.
    /// </summary>
    static double Pixels(RowDefinition r) { return r.Height.IsStar ? -1 : r.Height.Value; }
    static double Pixels(ColumnDefinition c) { return c.Width.IsStar ? -1 : c.Width.Value; }
    /// <summary>
    /// An area shows its content through a single wrapper grid. Child 0 is the button strip and
    /// child 1 is the page, as the Area2 test checks.
    /// </summary>
    static Grid Wrapper(Area area) { return (Grid)area.Children.Single(); }
    static FrameworkElement PageIn(Area area) { return (FrameworkElement)Wrapper(area).Children[1]; }

    [Fact]
    public void The_six_layouts_give_their_areas_and_sizes()
    {
        // Each layout is built on the one before it. BaseLayout splits layoutroot into rows for
        // title (35), mainline (12) and under (star).
        var l = new Layout();
        l.BaseLayout();
        Assert.Equal(new[] { 35.0, 12, -1 }, l.layoutroot.RowDefinitions.Select(Pixels));
        Assert.Equal(new[] { l.title, l.mainline, l.under }, l.layoutroot.Children);

        // A 25-pixel row holds tabpanel at index 0 and a star row holds under2, which is an Area2.
        l.TabUnderLayout(25);
        Assert.Equal(new[] { 25.0, -1 }, l.under.RowDefinitions.Select(Pixels));
        Assert.Same(l.tabpanel, l.under[0]);
        Assert.IsType<Area2>(l.under2);

        // Rebuilding under drops its rows. The binary split uses columns only, star | 8 | star,
        // and isArea2: false makes rightcontent a plain area.
        l.BinaryUnderLayout(8, isArea2: false);
        Assert.Equal(new[] { -1, 8.0, -1 }, l.under.ColumnDefinitions.Select(Pixels));
        Assert.Empty(l.under.RowDefinitions);
        Assert.Equal(new[] { l.leftcontent, l.secondline, l.rightcontent }, l.under.Children);
        Assert.IsNotType<Area2>(l.rightcontent);

        // With 200 for the navigate column, the separator takes its default of 6 and content gets
        // the star column.
        l.SimpleNavigateLayout(200);
        Assert.Equal(new[] { 200.0, 6, -1 }, l.under.ColumnDefinitions.Select(Pixels));
        Assert.Equal(new[] { l.navigate, l.secondline, l.content }, l.under.Children);

        // navigate is split vertically: userarea gets 240, thirdline gets 3 and navigate2 gets the
        // rest.
        l.DetailNavigateLayout(240, 3);
        Assert.Equal(new[] { 240.0, 3, -1 }, l.navigate.RowDefinitions.Select(Pixels));
        Assert.Equal(new[] { l.userarea, l.thirdline, l.navigate2 }, l.navigate.Children);

        l.TabContentLayout(32);
        Assert.Equal(new[] { 32.0, -1 }, l.content.RowDefinitions.Select(Pixels));
        Assert.Equal(new[] { l.tabpanel, l.content2 }, l.content.Children);

        // Reset clears layoutroot's children and sets its opacity to 0.5 and its top margin to 6.
        // The first argument is not inspected here.
        l.Reset(5, 6, 0.5);
        Assert.Empty(l.layoutroot.Children);
        Assert.Equal(0.5, l.layoutroot.Opacity);
        Assert.Equal(6, l.layoutroot.Margin.Top);
        // After a reset the under area is missing, so TabUnderLayout builds it again at index 2 of
        // layoutroot.
        l.TabUnderLayout();
        Assert.Same(l.under, l.layoutroot[2]);
    }

    [Fact]
    public void Layouts_build_what_they_stand_on_when_it_is_missing()
    {
        var l = new Layout();
        // A fresh Layout has no base, so TabContentLayout builds the chain layoutroot → under →
        // content itself. content sits at index 2 of under, as in the simple navigate layout.
        l.TabContentLayout();
        Assert.Same(l.under, l.layoutroot[2]);
        Assert.Same(l.content, l.under[2]);
        Assert.Same(l.content2, l.content[1]);

        var d = new Layout();
        // The missing navigate column is also built on demand, with a default width of 220.
        d.DetailNavigateLayout();
        Assert.Equal(220, d.under.ColumnDefinitions[0].Width.Value);
        Assert.Same(d.navigate2, d.navigate[2]);
    }

    [Fact]
    public void Layout_sits_in_the_container_with_its_background()
    {
        // The background panel sits between Root and layoutroot. Its default brush is cyan.
        Assert.Same(Layout.Current.backgrountpanel, Root.Content);
        Assert.Same(Layout.Current.backgrountpanel, Layout.Current.layoutroot.Parent);
        Assert.Equal(Colors.Cyan, ((SolidColorBrush)Layout.Current.Background).Color);
        // Initializing the same Root again with a brush replaces the background colour.
        Map.Current.Initialize(Root, Brushs.Black);
        Assert.Equal(Colors.Black, ((SolidColorBrush)Layout.Current.Background).Color);
    }

    [Fact]
    public void Area2_buttons_detach_fill_and_restore_the_page()
    {
        var content = Layout.Current.content;
        var page = new TextBlock();
        // The page is wrapped in a grid: a 15-pixel strip of three hyperlink buttons over a star
        // row holding the page. The second argument becomes the page's DataContext.
        content.LoadContentToClearLayer(page, "vm");
        var g = Wrapper(content);
        var strip = (StackPanel)g.Children[0];
        Assert.Equal(new[] { 15.0, -1 }, g.RowDefinitions.Select(Pixels));
        Assert.Equal("#FF696969", strip.Background.ToString());
        Assert.Same(page, g.Children[1]);
        Assert.Equal(1, Grid.GetRow(page));
        Assert.Equal("vm", page.DataContext);
        var buttons = strip.Children.Cast<HyperlinkButton>().ToArray();
        Assert.Equal(new object[] { "x", "+", "-" }, buttons.Select(b => b.Content));

        // "x" takes the wrapper out of the area and leaves it with no parent.
        buttons[0].RaiseClick();
        Assert.Empty(content.Children);
        Assert.Null(g.Parent);

        // "-" puts a detached wrapper back as the area's only child.
        buttons[2].RaiseClick();
        Assert.Same(g, content.Children.Single());

        // "+" lifts the wrapper onto layoutroot as its last child, spanning all three base rows so
        // that it covers the whole layout.
        buttons[1].RaiseClick();
        Assert.Empty(content.Children);
        Assert.Same(g, Layout.Current.layoutroot.Children.Last());
        Assert.Equal(3, Grid.GetRowSpan(g));

        // From that covering state, "-" removes the wrapper from layoutroot and returns it to its
        // area.
        buttons[2].RaiseClick();
        Assert.DoesNotContain(g, Layout.Current.layoutroot.Children);
        Assert.Same(g, content.Children.Single());
    }

    [Fact]
    public void Navigate_loads_the_package_then_shows_the_page_and_maps_area_and_model()
    {
        var content = Layout.Current.content;
        var vm = new { Title = "Welcome" };
        Map.Current.MudelMangage.ConfigXaps("Pages");
        // The first navigation into a package is deferred, so the area stays empty until the
        // dispatcher is pumped.
        Map.Current.Navigate("Pages", "Home", content, vm);
        Assert.Empty(content.Children);

        ui.Pump();
        var page = PageIn(content);
        Assert.Equal("Pages.Home", page.GetType().FullName);
        Assert.Same(vm, page.DataContext);
        Assert.Equal("Welcome", ((TextBlock)((UserControl)page).Content).Text);
        // Map records the pairing both ways. The cast to object selects the model-to-area indexer.
        Assert.Same(content, Map.Current[(object)vm]);
        Assert.Same(vm, Map.Current[content]);

        var vm2 = new { Title = "Again" };
        // The package is loaded and the page is cached, so this navigation completes at once. It
        // reuses the same page instance and swaps only its DataContext, which changes the bound
        // text.
        Map.Current.Navigate("Pages", "Home", content, vm2);
        Assert.Same(page, PageIn(content));
        Assert.Equal("Again", ((TextBlock)((UserControl)page).Content).Text);
        Assert.Same(vm2, Map.Current[content]);
    }

    [Fact]
    public void Navigates_replays_each_call_once_its_package_arrives()
    {
        var l = Layout.Current;
        l.TabUnderLayout();
        var tab = new { Text = "tabs" };
        var under = new { Title = "under" };
        Map.Current.MudelMangage.ConfigXaps("Pages");
        // One pump replays both navigations once the package arrives. Each area gets its own page
        // and model mapping.
        Map.Current.Navigates(Map.Navh("Pages", "About", l.tabpanel, tab), Map.Navh("Pages", "Home", l.under2, under));
        ui.Pump();
        // tabpanel holds the page directly, while under2, an Area2, is read through its wrapper.
        Assert.Equal("Pages.About", l.tabpanel.Children.Single().GetType().FullName);
        Assert.Equal("Pages.Home", PageIn(l.under2).GetType().FullName);
        Assert.Same(tab, Map.Current[l.tabpanel]);
        Assert.Same(under, Map.Current[l.under2]);
        Assert.Same(l.under2, Map.Current[(object)under]);
    }

    [Fact]
    public void MudelManager_caches_removes_and_resets_pages()
    {
        var mm = Map.Current.MudelMangage;
        var navigate = Layout.Current.navigate;
        mm.ConfigXaps("Pages");
        Map.Current.Navigate("Pages", "About", navigate);
        ui.Pump();
        // GetView returns the cached page. A page never loaded in this test gives null.
        var about = mm.GetView("Pages", "About");
        Assert.Same(about, navigate.Children.Single());
        Assert.Null(mm.GetView("Pages", "Home"));
        // The cached page moves on to another plain area.
        Map.Current.Navigate("Pages", "About", Layout.Current.title);
        Assert.Same(about, Layout.Current.title.Children.Single());
        Assert.Empty(navigate.Children);

        // After RemovePage, the next navigation builds a new instance. No pump is needed because
        // the package is already loaded.
        mm.RemovePage("Pages", "About");
        Assert.Null(mm.GetView("Pages", "About"));
        Map.Current.Navigate("Pages", "About", navigate);
        Assert.NotSame(about, mm.GetView("Pages", "About"));

        // Reset also forgets the registration, since ConfigXaps("Pages") succeeds afterwards
        // without throwing.
        mm.Reset();
        Assert.Null(mm.GetView("Pages", "About"));
        mm.ConfigXaps("Pages");
    }

    [Fact]
    public void Unregistered_or_twice_registered_packages_throw()
    {
        var mm = Map.Current.MudelMangage;
        // An unregistered package fails synchronously with KeyNotFoundException. Registering the
        // same name twice throws ArgumentException.
        Assert.Throws<KeyNotFoundException>(() => Map.Current.Navigate("Pages", "Home", Layout.Current.content));
        mm.ConfigXaps("Pages");
        Assert.Throws<ArgumentException>(() => mm.ConfigXaps("Pages"));
    }

    [Fact]
    public void ReLoad_rebuilds_the_base_layout_forgets_the_pages_and_navigates_its_tuples()
    {
        var mm = Map.Current.MudelMangage;
        mm.ConfigXaps("Pages");
        Map.Current.Navigate("Pages", "About", Layout.Current.navigate);
        ui.Pump();
        var root = Layout.Current.layoutroot;
        var vm = new { Title = "Back" };
        // ReLoad rebuilds the base layout at once, on the same layoutroot, leaving under empty and
        // the cached About page gone. The tuple's navigation is deferred until the pump, after
        // which Home replaces all three base areas in root.
        Map.Current.ReLoad(Root, Map.Navh("Pages", "Home", root, vm));
        Assert.Equal(3, root.Children.Count);
        Assert.Empty(Layout.Current.under.Children);
        Assert.Null(mm.GetView("Pages", "About"));

        ui.Pump();
        Assert.Equal("Pages.Home", root.Children.Single().GetType().FullName);
        Assert.Same(vm, Map.Current[root]);
    }

    [Fact]
    public void Jump_reinitialises_the_container_then_raises_JumpTo()
    {
        object sender = null;
        string got = null;
        Action<object, string, string> h = (s, id, msg) =>
        {
            sender = s;
            got = id + ":" + msg;
            // Checking the colour inside the handler proves the container is reinitialized with
            // the new brush before JumpTo is raised.
            Assert.Equal(Colors.Red, ((SolidColorBrush)Layout.Current.Background).Color);
        };
        var other = new UserControl();
        Map.Current.JumpTo += h;
        Map.Current.Jump(other, "home", "hello", Brushs.Red);
        // Map.Current outlives this test, so the handler is removed before the asserts can throw.
        Map.Current.JumpTo -= h;
        Assert.Same(Map.Current, sender);
        Assert.Equal("home:hello", got);
        Assert.Same(Layout.Current.backgrountpanel, other.Content);
        // Jump moves the background panel to the new container, and Root is left without content.
        Assert.Null(Root.Content);
    }
}

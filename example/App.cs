/*
 * Drives the libraries end to end and reports the results on the console. OnStartup builds the
 * page layout and a 3-D scene, then posts PageArrived, which reads back what the libraries built.
 * PageArrived prints the element tree from Layout's root, builds a storyboard through Cartoon's
 * extension methods and another through Engine, and prints each one's double animations. It then
 * runs a Command made from a lambda. The two Print overloads only read what they print.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ArithCollect;
using CaseMap;
using EffectLibrary;
using Evbezo;
using Evbezo.Timeline;
using Microsoft.Xna.Framework;
using SilverlightXna;
using XnaCanvas;

namespace Example
{
    /// <summary>
    /// An app as the plug-in runs it: a layout with Pages' Home in content, and a canvas of
    /// shapes in the navigate area. Escape stops the canvas; closing the window ends the app.
    /// </summary>
    public class App : System.Windows.Application
    {
        public App()
        {
            // The constructor builds nothing itself; all setup waits for Startup.
            Startup += OnStartup;
        }

        static void Main()
        {
            PluginHost.Run(() => new App());
        }

        void OnStartup(object sender, StartupEventArgs e)
        {
            var root = new UserControl();
            RootVisual = root;
            Map.Current.Initialize(root);
            Layout.Current.SimpleNavigateLayout();
            Map.Current.MudelMangage.ConfigXaps("Pages");
            // Home binds its text to Title, so once this object is the page's data context, the
            // page shows "Welcome home".
            Map.Current.Navigate("Pages", "Home", Layout.Current.content, new { Title = "Welcome home" });

            var canvas = new XCanvas { XBackground = Color.CornflowerBlue };
            Layout.Current.navigate.LoadContentToClearLayer(canvas);
            var scene = canvas.Children[0];
            scene.diffuseColor = Color.White;
            scene.InitialCamera(aspectRedio: XSence.Device.Viewport.AspectRatio);
            var circle = new XObj2();
            circle.SetColor(1, 0.8f, 0, 1);
            circle.LoadCircle(1.2f);
            circle.World = Matrix.CreateTranslation(-2.5f, 1.5f, 0);
            scene.Add("circle", circle);
            var polygon = new XObj2();
            polygon.SetColor(1, 1, 1, 1);
            polygon.LoadPolygonBorder(1.2f, 6);
            polygon.World = Matrix.CreateTranslation(2.5f, 1.5f, 0);
            scene.Add("hexagon", polygon);
            var cube = new XObj3();
            cube.SetColor(0.9f, 0.2f, 0.2f, 1);
            cube.LoadCubePrimitive(1.8f);
            // XNA multiplies row vectors, so the cube is first rotated 0.6 rad about Y, then 0.4
            // rad about X, then moved to (0, -1.8, 0); the circle sits at (-2.5, 1.5) and the
            // hexagon at (2.5, 1.5).
            cube.World = Matrix.CreateRotationY(0.6f) * Matrix.CreateRotationX(0.4f) * Matrix.CreateTranslation(0, -1.8f, 0);
            scene.Add("cube", cube);
            canvas.Begin();

            // The package's load was posted first, so this runs once the page has arrived.
            SynchronizationContext.Current.Post(state => PageArrived(), null);
        }

        static void PageArrived()
        {
            Console.WriteLine("Layout:");
            Print(Layout.Current.layoutroot, "  ");

            // GetView returns an object; Home is a UserControl and therefore a FrameworkElement,
            // so the cast holds for it.
            var page = (FrameworkElement)Map.Current.MudelMangage.GetView("Pages", "Home");
            var cartoon = page.Opacityx(0.5, Cartoon.Geta(400)).Combine(page.Transformx(Cartoon.GetTrf(0, 20)));
            Print("Cartoon storyboard:", cartoon);
            var engine = Engine.pEngine;
            var fade = engine.GetAnimation(page, engine.GetAnimateParam("Opacity", 0.0, 1.0, 300.0, 100.0));
            Print("Engine storyboard:", fade);

            // A lambda has no type of its own, so the cast to Action<object> comes first, and then
            // the conversion to Command can apply.
            Command run = (Action<object>)(p => Console.WriteLine("Command ran with " + p));
            // If the page's DataContext is the anonymous object given to Navigate, p prints as {
            // Title = Welcome home }, the compiler-made ToString of an anonymous type.
            run.Execute(page.DataContext);
        }

        /// <summary>
        /// Each element with the Layout field that names it, an area's rows or columns, and what
        /// a text or a button shows.
        /// </summary>
        static void Print(UIElement e, string indent)
        {
            // This finds the public Area field whose value on Layout.Current is this very element.
            // Comparing two object values with == compares references, so only the same instance
            // matches, and FirstOrDefault gives null when no field holds it.
            var field = typeof(Layout).GetFields().FirstOrDefault(f => f.FieldType == typeof(Area) && f.GetValue(Layout.Current) == e);
            // A named element prints as its field name plus its short type name, for example
            // content (Area); an unnamed one prints its full type name.
            var line = indent + (field != null ? field.Name + " (" + e.GetType().Name + ")" : e.GetType().FullName);
            var grid = e as Grid;
            // Rows and columns print through GridLength.ToString: a 1-star row shows as 1* and a
            // 40-pixel row as 40.
            if (grid != null && grid.RowDefinitions.Count > 0)
                line += " rows " + string.Join(", ", grid.RowDefinitions.Select(r => r.Height));
            if (grid != null && grid.ColumnDefinitions.Count > 0)
                line += " columns " + string.Join(", ", grid.ColumnDefinitions.Select(c => c.Width));
            if (e is TextBlock) line += " \"" + ((TextBlock)e).Text + "\"";
            // Null content concatenates as empty text and prints as [].
            if (e is ButtonBase) line += " [" + ((ButtonBase)e).Content + "]";
            Console.WriteLine(line);
            // Each generation is indented two more spaces than its parent.
            foreach (var child in e.LogicalChildren) Print(child, indent + "  ");
        }

        static void Print(string title, Storyboard sb)
        {
            Console.WriteLine(title);
            // Only DoubleAnimation children print; colour and point animations are skipped, and
            // nested storyboards are not entered. A null From or To prints as empty text.
            foreach (var t in sb.Children.OfType<DoubleAnimation>())
                Console.WriteLine("  {0}: {1} -> {2}, begins {3}, lasts {4}", Storyboard.GetTargetProperty(t), t.From, t.To, t.BeginTime, t.Duration);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SilverlightXna;
using XnaCanvas;
using Xunit;
using static Plugin;
using Key = System.Windows.Input.Key;
using Point = System.Windows.Point;
using Matrix = Microsoft.Xna.Framework.Matrix;
using XColor = Microsoft.Xna.Framework.Color;

public class XnaCanvasTests
{
    /// <summary>An app's order: the root visual first, then the canvas inside it.</summary>
    static XCanvas NewCanvas()
    {
        var root = new UserControl();
        Application.Current.RootVisual = root;
        var canvas = new XCanvas();
        root.Content = canvas;
        return canvas;
    }

    static MouseState Mouse(int x, int y, bool left = false, bool right = false)
    {
        return new MouseState(x, y, 0, left ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released,
            right ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released);
    }

    [Fact]
    public void XCanvas_draws_frames_until_Escape_and_takes_the_mouse_into_Trigger()
    {
        XCanvas canvas = null;
        int frames = 0;
        On(() =>
        {
            canvas = NewCanvas();
            canvas.Background = new SolidColorBrush(Colors.Red);
            Assert.Equal(new XColor(255, 0, 0, 255), canvas.XBackground);
            canvas.Trigger.FrameRefresh += t => frames++;
            canvas.Begin();
        });
        Until(() => frames >= 3);
        var total = On(() => canvas.Trigger.TotalTime);
        Until(() => canvas.Trigger.TotalTime > total);

        On(() =>
        {
            var t = canvas.Trigger;
            PluginHost.Input(new KeyboardState(), Mouse(-1, -1));
            PluginHost.Input(new KeyboardState(), Mouse(10, 20, left: true));
            Assert.True(t.IsMouseEnter);
            Assert.Equal(new Point(10, 20), t.MouseLocatoin);
            Assert.True(t.IsMouseLeftButtonDown);
            PluginHost.Input(new KeyboardState(Keys.Escape), Mouse(10, 20, right: true));
            Assert.False(t.IsMouseLeftButtonDown);
            Assert.True(t.IsMouseRightButtonDown);
            Assert.Equal((Key.Escape, true), (t.CurrentKey, t.IsKeyDown));
            Assert.Equal((1, 1), (t.MouseClickCount, t.KeyClickCount));
            // Back to the real devices, so the next frame sees no change.
            PluginHost.Input(Keyboard.GetState(), Microsoft.Xna.Framework.Input.Mouse.GetState());
        });
        Frames(10);
        var stopped = frames;
        Frames(10);
        Assert.Equal(stopped, frames);
        // Escape ended the run, so Begin starts a new one.
        On(() => canvas.Begin());
        Until(() => frames > stopped);
        On(() => canvas.End());
    }

    [Fact]
    public void XTrigger_raises_each_change_once_before_storing_it_and_sets_Rs_every_frame()
    {
        XCanvas canvas = null;
        var log = new List<string>();
        var times = new List<(TimeSpan, TimeSpan)>();
        On(() =>
        {
            canvas = NewCanvas();
            var t = canvas.Trigger;
            t.KeyState += s => log.Add("key " + s.IsKeyDown);
            t.MouseEnterState += s => log.Add("enter " + s.IsMouseEnter);
            t.MouseLocationState += s => log.Add("at " + s.MouseLocatoin.X + "," + s.MouseLocatoin.Y);
            t.MouseLeftButtonState += s => log.Add("left " + s.IsMouseLeftButtonDown);
            t.MouseRightButtonState += s => log.Add("right " + s.IsMouseRightButtonDown);
            var root = Application.Current.RootVisual;
            var p = new Point(1, 2);
            root.RaiseKeyDown(Key.A);
            root.RaiseKeyDown(Key.B);
            root.RaiseKeyUp(Key.B);
            canvas.RaiseMouseEnter(p);
            canvas.RaiseMouseMove(p);
            canvas.RaiseMouseMove(p);
            canvas.RaiseMouseLeftButtonDown(p);
            canvas.RaiseMouseLeftButtonDown(p);
            canvas.RaiseMouseLeftButtonUp(p);
            canvas.RaiseMouseRightButtonDown(p);
            canvas.RaiseMouseLeave(p);
            Assert.Equal((Key.B, false, 2, 2), (t.CurrentKey, t.IsKeyDown, t.KeyClickCount, t.MouseClickCount));

            t.Rs = RasterizerState.CullNone;
            t.FrameRefresh += s => times.Add((s.DeltaTime, s.TotalTime));
            canvas.Begin();
        });
        Until(() => times.Count >= 2);
        On(() =>
        {
            Assert.Same(RasterizerState.CullNone, XSence.Device.RasterizerState);
            canvas.End();
        });
        Assert.Equal(new[] { "key False", "key True", "enter False", "at 1,2", "at 1,2", "left False", "left True", "right False", "enter True" }, log);
        // FrameRefresh comes before the frame's times are stored: the first sees none.
        Assert.Equal((TimeSpan.Zero, TimeSpan.Zero), times[0]);
        Assert.True(times[1].Item2 > TimeSpan.Zero);
    }

    [Fact]
    public void XSence_holds_named_objects_and_hands_its_camera_and_colour_to_them()
    {
        XCanvas canvas = null;
        var seen = new List<string[]>();
        On(() =>
        {
            canvas = NewCanvas();
            var scene = canvas.Children[0];
            var box = new XObj3();
            Assert.Same(box, scene.Add("box", box));
            scene.Add("dot", new XObj2());
            Assert.Same(box, scene["box"]);
            Assert.Same(box, scene.Get<XObj3>("box"));
            Assert.Null(scene.Get<XObj2>("box"));
            Assert.Throws<ArgumentException>(() => scene.Add("box", new XObj3()));
            scene.Remove("dot");
            Assert.Throws<KeyNotFoundException>(() => scene["dot"]);

            scene.InitialCamera(5);
            Assert.Equal(new Vector3(0, 0, -5), Vector3.Transform(Vector3.Zero, scene.viewer));
            scene.diffuseColor = new XColor(10, 20, 30, 51);
            box.LoadCubePrimitive(1);
            box.Present();
            Assert.Equal((scene.viewer, scene.projection), (box.effect.View, box.effect.Projection));
            Assert.Equal(new XColor(10, 20, 30).ToVector3(), box.effect.DiffuseColor);
            Assert.Equal(0.2f, box.effect.Alpha);

            scene.RefreshState += (s, e) => seen.Add(e.result.Keys.ToArray());
            canvas.Begin();
        });
        Until(() => seen.Count >= 1);
        On(() => canvas.Children[0].Clear());
        Until(() => seen.Last().Length == 0);
        On(() => canvas.End());
        Assert.Equal(new[] { "box" }, seen[0]);
    }

    [Fact]
    public void XObject_keeps_its_vertices_and_indices_and_uploads_them()
    {
        On(() =>
        {
            var o = new XObj2(PrimitiveType.TriangleList);
            o.SetData();   // nothing to upload yet
            var events = new List<string>();
            // Loaded comes before the upload, so what its handler adds is drawn too.
            o.Loaded += (s, e) => { events.Add("loaded"); if (Vertices(o).Count == 2) o.AddVertex(Vector3.Zero, Vector3.UnitZ); };
            o.UnLoaded += (s, e) => events.Add("unloaded");
            o.SetColor(1, 0, 0, 1);
            o.AddVertex(new Vector3(1, 0, 0), Vector3.UnitZ);
            o.AddVertex(new Vector2(0, 1), Vector3.UnitZ, new Vector4(0, 1, 0, 1));
            o.SetData();
            Assert.Equal((3, 1), (Vertices(o).Count, Primitives(o)));
            Assert.Equal(new Vector4(1, 0, 0, 1), Vertices(o)[0].color);
            Assert.Equal(new Vector3(0, 1, 0), Vertices(o)[1].position);
            Assert.Equal(new Vector4(0, 1, 0, 1), Vertices(o)[1].color);

            o.AddIndex(0);
            o.AddIndex(1);
            o.AddIndex(65536 + 2);
            o.Transform(Matrix.CreateScale(2) * Matrix.CreateTranslation(0, 0, 5));
            var uploaded = new VertexPositionNormalColor[3];
            Field<VertexBuffer>(o, "vbuffer").GetData(uploaded);
            Assert.Equal(new Vector3(2, 0, 5), uploaded[0].position);
            Assert.Equal(2 * Vector3.UnitZ, uploaded[0].normal);
            var indices = new ushort[3];
            Field<IndexBuffer>(o, "ibuffer").GetData(indices);
            Assert.Equal(new ushort[] { 0, 1, 2 }, indices);
            Assert.Equal(1, Primitives(o));

            o.World = Matrix.CreateTranslation(1, 1, 1);
            o.ClearBuffer();
            Assert.Equal((Matrix.Identity, 0, 0), (o.World, Vertices(o).Count, o.IndexCount));
            Assert.Equal(new[] { "loaded", "loaded", "unloaded" }, events);
            Assert.Equal(40, new VertexPositionNormalColor().VertexDeclaration.VertexStride);

            // A shape that never sets PrimitivType draws a triangle list.
            var bare = new Bare();
            for (int i = 0; i < 3; i++) bare.AddVertex(Vector3.Zero, Vector3.UnitZ);
            bare.SetData();
            Assert.Equal(1, Primitives(bare));
        });

        Assert.Equal(new[] { new Vector2(1, 2), new Vector2(3, 4) }, XObject.Get2(1, 2, 3, 4));
        Assert.Equal(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6) }, XObject.Get3(1, 2, 3, 4, 5, 6));
        Assert.Equal(new[] { new Vector4(1, 2, 3, 4) }, XObject.Get4(1, 2, 3, 4));
        Assert.Throws<Exception>(() => XObject.Get2(1, 2, 3));
        Assert.Throws<Exception>(() => XObject.Get2());
        Assert.Throws<Exception>(() => XObject.Get3(1, 2, 3, 4));
        Assert.Throws<Exception>(() => XObject.Get4(1, 2, 3, 4, 5, 6));
    }

    class Bare : XObject
    {
        public Bare() { vertices = new List<VertexPositionNormalColor>(); indices = new List<ushort>(); }
        public override void Present() { }
    }
}

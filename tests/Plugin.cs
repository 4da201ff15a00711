using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SilverlightXna;
using XnaCanvas;
using Xunit;

/// <summary>
/// The one plug-in host of the test run, started on its own thread at first use. All XNA work
/// runs on that thread: On posts it to the host's dispatcher and waits for it.
/// </summary>
static class Plugin
{
    static readonly Lazy<SynchronizationContext> ui = new Lazy<SynchronizationContext>(Start);

    static SynchronizationContext Start()
    {
        var started = new TaskCompletionSource<SynchronizationContext>(TaskCreationOptions.RunContinuationsAsynchronously);
        var thread = new Thread(() =>
        {
            try
            {
                PluginHost.Run(() =>
                {
                    var app = new Application();
                    app.Startup += (s, e) => started.TrySetResult(SynchronizationContext.Current);
                    return app;
                });
            }
            catch (Exception ex) { started.TrySetException(ex); }
        });
        thread.IsBackground = true;
        thread.Start();
        if (Task.WaitAny(new Task[] { started.Task }, TimeSpan.FromSeconds(30)) < 0)
            throw new TimeoutException("The plug-in host did not start.");
        return started.Task.GetAwaiter().GetResult();
    }

    public static T On<T>(Func<T> work)
    {
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        ui.Value.Post(_ =>
        {
            try { done.SetResult(work()); }
            catch (Exception ex) { done.SetException(ex); }
        }, null);
        if (Task.WaitAny(new Task[] { done.Task }, TimeSpan.FromSeconds(10)) < 0)
            throw new TimeoutException("The plug-in host did not run the work.");
        return done.Task.GetAwaiter().GetResult();
    }

    public static void On(Action work) { On(() => { work(); return 0; }); }

    /// <summary>Lets at least n - 1 frames pass: each call waits for the next pump.</summary>
    public static void Frames(int n) { for (int i = 0; i < n; i++) On(() => { }); }

    public static void Until(Func<bool> done)
    {
        var end = DateTime.UtcNow.AddSeconds(5);
        while (!On(done)) Assert.True(DateTime.UtcNow < end, "Timed out waiting for frames.");
    }

    public static List<VertexPositionNormalColor> Vertices(XObject o) { return Field<List<VertexPositionNormalColor>>(o, "vertices"); }
    public static int Primitives(XObject o) { return Field<int>(o, "primitiveCount"); }

    public static T Field<T>(XObject o, string name)
    {
        return (T)typeof(XObject).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>Draws o alone into a small target cleared white, and gives the colour at its middle.</summary>
    public static Color Middle(XObject o) { return Drawn(o)[16 * 32 + 16]; }

    /// <summary>Draws o alone into a 32 x 32 target cleared white, and gives its pixels.</summary>
    public static Color[] Drawn(XObject o)
    {
        var device = XSence.Device;
        using (var target = new RenderTarget2D(device, 32, 32))
        {
            device.SetRenderTarget(target);
            device.RasterizerState = RasterizerState.CullCounterClockwise;
            device.Clear(Color.White);
            o.Present();
            device.SetRenderTarget(null);
            var pixels = new Color[32 * 32];
            target.GetData(pixels);
            return pixels;
        }
    }
}

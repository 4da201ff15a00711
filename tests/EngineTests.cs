/*
 * Tests the Engine's builders and helpers: storyboards built from tuples of target, property,
 * values, duration, begin time and easing; projections, effects and transforms; dispatcher timers
 * and delayed actions; moving chart data; and sample data lists. Storyboard builders that return a
 * new object each call are compared with their Local twins, which return one storyboard the engine
 * keeps and refills. Timer tests install a DispatcherSynchronizationContext through Ui and pump it
 * in a polling loop with a deadline, so ticks run on the test thread. Sample data is checked kind
 * by kind against a table of expected sizes and item checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Threading;
using EffectLibrary;
using Evbezo.Timeline;
using Xunit;
using Kind = EffectLibrary.Engine.StaticDataType;

public class EngineTests
{
    /// <summary>The UI thread's dispatcher for one test: timers built while it lives tick from its pump.</summary>
    sealed class Ui : IDisposable
    {
        /// <summary>
        /// Captured so that Dispose can restore it. Otherwise the dispatcher context would stay
        /// installed on this thread for whatever runs next.
        /// </summary>
        readonly SynchronizationContext prior = SynchronizationContext.Current;
        readonly DispatcherSynchronizationContext context = new DispatcherSynchronizationContext();
        public Ui() { SynchronizationContext.SetSynchronizationContext(context); }
        public void Dispose() { SynchronizationContext.SetSynchronizationContext(prior); }

        /// <summary>
        /// Polls the condition between pumps. The 1 ms sleep lets timer intervals elapse, and
        /// returning false after the deadline (5000 ms by default) turns a missing tick into a
        /// failed assert rather than a hang.
        /// </summary>
        public bool PumpUntil(Func<bool> done, int timeoutMs = 5000)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.ElapsedMilliseconds > timeoutMs) return false;
                context.Pump();
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>
        /// Pumps for a fixed time, so a test can show that nothing more fires.
        /// </summary>
        public void PumpFor(int ms)
        {
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < ms) { context.Pump(); Thread.Sleep(1); }
        }
    }

    /// <summary>A chart as an app binds it: its items come from the engine's binding.</summary>
    sealed class Chart : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(Chart), new PropertyMetadata(null));
        /// <summary>
        /// There is no setter: the value arrives only through SetBinding, as in the chart test.
        /// </summary>
        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } }
    }

    [Fact]
    public void Storyboards_come_from_animation_params_and_the_Local_ones_reuse_one()
    {
        var e = new Engine();
        var a = new Border();
        var b = new Border();
        var ease = new CustomEasing(t => t);
        // These tuples carry a target, a from value, a to value, a 400 ms duration, a 100 ms begin
        // time and an easing. The middle tuples drop the target, and the small ones carry a single
        // By value.
        e.pAnimateParamBig.Add(e.GetAnimateParam(a, "Opacity", 1.0, 0.2, 400, 100, ease));
        e.pAnimateParamBig.Add(e.GetAnimateParam(b, "(Border.Background).(SolidColorBrush.Color)", Colors.Red, Colors.Blue, 300));
        e.pAnimateParamMiddle.Add(e.GetAnimateParam("Center", new Point(0, 0), new Point(5, 6), 200, 50));
        e.pAnimateParamSmall.Add(e.GetAnimateParam("Width", 30.0, 250, 10));
        e.pAnimateParamSmall.Add(e.GetAnimateParam("Color", Colors.Green, 250, 0));
        // A By tuple with its own target: property, by, duration, begin, easing, target.
        var byWithTarget = Tuple.Create<string, object, double, double, EasingFunctionBase, FrameworkElement>("Height", 15.0, 100, 0, null, b);

        // Children follow the tuple order, and the value type picks the animation class: double
        // gives DoubleAnimation and Color gives ColorAnimation.
        var big = e.GetAnimation(e.pAnimateParamBig.ToArray());
        var fade = (DoubleAnimation)big.Children[0];
        Assert.Equal((1.0, 0.2), (fade.From.Value, fade.To.Value));
        Assert.Equal((400.0, 100.0), (fade.Duration.TimeSpan.TotalMilliseconds, fade.BeginTime.Value.TotalMilliseconds));
        Assert.Same(ease, fade.EasingFunction);
        Assert.Same(a, Storyboard.GetTarget(fade));
        Assert.Equal("Opacity", Storyboard.GetTargetProperty(fade).Path);
        var tint = (ColorAnimation)big.Children[1];
        Assert.Equal((Colors.Red, Colors.Blue), (tint.From.Value, tint.To.Value));
        Assert.Same(b, Storyboard.GetTarget(tint));

        var grow = (DoubleAnimation)e.GetAnimation(byWithTarget).Children.Single();
        Assert.Equal(15, grow.By);
        Assert.Same(b, Storyboard.GetTarget(grow));

        // Untargeted tuples take the target as the first argument. A Point value gives a
        // PointAnimation.
        var move = (PointAnimation)e.GetAnimation(a, e.pAnimateParamMiddle.ToArray()).Children.Single();
        Assert.Equal((new Point(0, 0), new Point(5, 6)), (move.From.Value, move.To.Value));
        Assert.Equal(TimeSpan.FromMilliseconds(50), move.BeginTime);
        var bys = e.GetAnimation(a, e.pAnimateParamSmall.ToArray());
        Assert.Equal(30, ((DoubleAnimation)bys.Children[0]).By);
        Assert.Equal(Colors.Green, ((ColorAnimation)bys.Children[1]).By);
        Assert.All(bys.Children, t => Assert.Same(a, Storyboard.GetTarget(t)));
        // The extra number sets RepeatBehavior's count and may be fractional, as 2.5 shows.
        Assert.Equal(3, e.GetAnimation(a, 3, e.pAnimateParamMiddle.ToArray()).RepeatBehavior.Count);
        Assert.Equal(2.5, e.GetAnimation(a, 2.5, e.pAnimateParamSmall.ToArray()).RepeatBehavior.Count);
        // The non-Local overloads build a new storyboard on every call.
        Assert.NotSame(bys, e.GetAnimation(a, e.pAnimateParamSmall.ToArray()));

        // The Local overloads stop, empty and refill the engine's one storyboard.
        var local = e.GetAnimationLocal(e.pAnimateParamBig.ToArray());
        Assert.Equal(2, local.Children.Count);
        // The storyboard is started so the next Local call can be seen to stop it, empty it and
        // refill it from the new tuples.
        local.Begin();
        Assert.Same(local, e.GetAnimationLocal(byWithTarget));
        Assert.False(local.IsRunning);
        Assert.Equal(15, ((DoubleAnimation)local.Children.Single()).By);
        Assert.Same(local, e.GetAnimationLocal(a, e.pAnimateParamMiddle.ToArray()));
        Assert.IsType<PointAnimation>(local.Children.Single());
        Assert.Same(local, e.GetAnimationLocal(a, e.pAnimateParamSmall.ToArray()));
        Assert.Equal(2, local.Children.Count);
        Assert.Same(local, e.GetAnimationLocal(a, 4, e.pAnimateParamMiddle.ToArray()));
        Assert.Equal(4, local.RepeatBehavior.Count);
        Assert.Same(local, e.GetAnimationLocal(a, 2, e.pAnimateParamSmall.ToArray()));
        // A repeat count set through one Local call stays with the shared storyboard along with
        // its new children.
        Assert.Equal((2.0, 2), (local.RepeatBehavior.Count, local.Children.Count));
        Assert.Same(local, e.GetAnimationLocal(e.pAnimateParamBig.ToArray()));
    }

    [Fact]
    public void An_Int32_or_mismatched_value_gives_no_storyboard()
    {
        var e = new Engine();
        var a = new Border();
        // Builds an Opacity from/to tuple lasting 500 ms with no delay and no easing, so only the
        // value types vary.
        Func<object, object, Tuple<string, object, object, double, double, EasingFunctionBase>> fromTo =
            (from, to) => Tuple.Create<string, object, object, double, double, EasingFunctionBase>("Opacity", from, to, 500, 0, null);
        // Int32 values, unlike 0.0 and 1.0, produce no animation, and the call returns null.
        Assert.Null(e.GetAnimation(a, fromTo(0, 1)));
        Assert.Null(e.GetAnimation(a, fromTo(0.0, Colors.Red)));
        Assert.Null(e.GetAnimation(a, Tuple.Create<string, object, double, double, EasingFunctionBase>("Width", 30, 200, 0, null)));
        // One unusable tuple among good ones makes the Local call return null as well.
        Assert.Null(e.GetAnimationLocal(a, 2, fromTo(1.0, 0.5), fromTo(0, 1)));
        Assert.NotNull(e.GetAnimation(a, fromTo(0.0, 1.0)));
    }

    [Fact]
    public void Projections_effects_and_transforms_hold_the_given_values()
    {
        var e = new Engine();
        // Centres left unnamed come out as 0.5, 0.5 and 0, and unnamed rotations as 0.
        var fe = new Border { Projection = e.GetProjection(rx: 30, ry: 45, loz: -100, goy: 20) };
        var p = (PlaneProjection)fe.Projection;
        Assert.Equal(new[] { 0.5, 0.5, 0, 30, 45, 0, -100, 20 },
            new[] { p.CenterOfRotationX, p.CenterOfRotationY, p.CenterOfRotationZ, p.RotationX, p.RotationY, p.RotationZ, p.LocalOffsetZ, p.GlobalOffsetY });
        // The positional arguments here are the centre of rotation on x, y and z.
        var pl = e.GetProjectionLocal(0, 1, 2, rz: 90, gox: 7);
        Assert.Equal(new[] { 0, 1, 2, 90, 7.0 }, new[] { pl.CenterOfRotationX, pl.CenterOfRotationY, pl.CenterOfRotationZ, pl.RotationZ, pl.GlobalOffsetX });

        Assert.Equal(12, ((BlurEffect)e.GetBlurEffect(12)).Radius);
        // A null colour falls back to black with a 315-degree direction.
        var black = (DropShadowEffect)e.GetDropShadowEffect(null);
        Assert.Equal((Colors.Black, 315.0), (black.Color, black.Direction));
        var red = (DropShadowEffect)e.GetDropShadowEffect(Colors.Red, 90, 0.5, 8, 3);
        Assert.Equal((Colors.Red, 90.0, 0.5, 8.0, 3.0), (red.Color, red.Direction, red.Opacity, red.ShadowDepth, red.BlurRadius));

        // Each builder and its Local twin give the same values.
        foreach (var t in new[] { e.GetTranslateTransform(5, 6), e.GetTranslateTransformLocal(5, 6) })
            Assert.Equal((5.0, 6.0), (((TranslateTransform)t).X, ((TranslateTransform)t).Y));
        foreach (var s in new[] { e.GetScaleTransform(2, 3, 10, 20), e.GetScaleTransformLocal(2, 3, 10, 20) }.Cast<ScaleTransform>())
            Assert.Equal((2.0, 3.0, 10.0, 20.0), (s.ScaleX, s.ScaleY, s.CenterX, s.CenterY));
        foreach (var r in new[] { e.GetRotateTransform(45, 1, 2), e.GetRotateTransformLocal(45, 1, 2) }.Cast<RotateTransform>())
            Assert.Equal((45.0, 1.0, 2.0), (r.Angle, r.CenterX, r.CenterY));
        foreach (var k in new[] { e.GetSkewTransform(10, 20, 3, 4), e.GetSkewTransformLocal(10, 20, 3, 4) }.Cast<SkewTransform>())
            Assert.Equal((10.0, 20.0, 3.0, 4.0), (k.AngleX, k.AngleY, k.CenterX, k.CenterY));
        // A scale-x of 2 and an x offset of 10 leave the other entries at identity: Matrix(2, 0,
        // 0, 1, 10, 0).
        Assert.Equal(new Matrix(2, 0, 0, 1, 10, 0), ((MatrixTransform)e.GetMatrixTransformLocal(2, offsetX: 10)).Matrix);
        Assert.Equal(new Matrix(1, 2, 3, 4, 5, 6), ((MatrixTransform)e.GetMatrixTransform(1, 2, 3, 4, 5, 6)).Matrix);
        // Unnamed parts default to identity: ScaleY is 1, and skew-x, translate-x and centre-y are
        // 0.
        var c = e.GetCompositeTransform(rotation: 30, scalex: 2, skewy: 5, translatey: 7, centerx: 8);
        Assert.Equal(new[] { 30, 2, 1, 0, 5, 0, 7, 8, 0.0 },
            new[] { c.Rotation, c.ScaleX, c.ScaleY, c.SkewX, c.SkewY, c.TranslateX, c.TranslateY, c.CenterX, c.CenterY });
    }

    [Fact]
    public void Timers_tick_from_the_dispatcher_until_stopped_and_a_delay_runs_once()
    {
        using (var ui = new Ui())
        {
            var e = new Engine();
            int ticks = 0, later = 0;
            e.Start(5, (s, a) => ticks++);
            Assert.True(ui.PumpUntil(() => ticks >= 2));
            // After Stop, 30 ms of pumping adds no ticks.
            e.Stop();
            int stoppedAt = ticks;
            ui.PumpFor(30);
            Assert.Equal(stoppedAt, ticks);
            e.Start(5, (s, a) => later++);            // a second handler joins the first
            Assert.True(ui.PumpUntil(() => later == 1));
            // Both handlers run on the same tick, so when later reaches 1 the first handler has
            // fired exactly once more.
            Assert.Equal(stoppedAt + 1, ticks);
            e.Stop();

            int built = 0;
            // BuildTimer only sets the interval and the handler. The timer starts when the caller
            // starts it.
            var timer = e.BuildTimer(5, (s, a) => built++);
            Assert.Equal(TimeSpan.FromMilliseconds(5), timer.Interval);
            ui.PumpFor(20);
            Assert.Equal(0, built);                   // built stopped
            timer.Start();
            Assert.True(ui.PumpUntil(() => built == 1));
            timer.Stop();

            var got = new List<object>();
            // Each delay runs its action once with the given parameter, which is null when
            // omitted. The extra 40 ms shows that neither repeats.
            e.DelayPerformance(10, p => got.Add(p), "go");
            e.DelayPerformance(5, p => got.Add(p));
            // Neither action runs inside the call itself.
            Assert.Empty(got);
            Assert.True(ui.PumpUntil(() => got.Count >= 2));
            ui.PumpFor(40);
            Assert.Equal(2, got.Count);
            Assert.Contains("go", got);
            Assert.Contains(null, got);
        }
    }

    [Fact]
    public void Chart_data_spreads_points_by_a_fractional_step_and_ticks_move_them()
    {
        var e = new Engine();
        var random = e.GetChartData(x => x * x, true, 4, 50);    // raised to 10 points within ±100
        Assert.Equal(10, random.Length);
        // Each point's pY is the function applied to its pX.
        Assert.All(random, p => { Assert.InRange(p.pX, -100, 100); Assert.Equal(p.pX * p.pX, p.pY); });

        // 300 points over ±1000: the step is 6.67, so the last lies at 993.3 (794 with an Int32 step).
        var even = e.GetChartData(x => -x, false, 300, 1000);
        Assert.Equal(300, even.Length);
        // Even spacing starts at -rang.
        Assert.Equal(-1000, even[0].pX);
        Assert.Equal(993.333, even[299].pX, 3);
        Assert.Equal(-even[299].pX, even[299].pY);

        using (var ui = new Ui())
        {
            // The points are created at (0, 0) and are first moved by the timer's tick, every 5 ms
            // here.
            e.RunChartData(x => 2 * x, num: 300, rang: 1000, ms: 5);
            var items = e.fChartSource.pChartDataItems;
            Assert.Equal(300, items.Count);
            Assert.All(items, p => Assert.Equal((0.0, 0.0), (p.pX, p.pY)));
            // Step 1 within ±1: the first tick moves the points 2 steps on, the next back to 1.
            Assert.True(ui.PumpUntil(() => items[0].pX != 0));
            // Two 6.667 steps on from -1000 gives -986.67.
            Assert.Equal(-1000 + 2 * 2000.0 / 300, items[0].pX, 9);
            Assert.Equal(2 * items[299].pX, items[299].pY);
            // Waiting until below -990 catches the tick that falls back to one step, -993.33.
            Assert.True(ui.PumpUntil(() => items[0].pX < -990));
            Assert.Equal(-1000 + 1 * 2000.0 / 300, items[0].pX, 9);
            e.Stop();

            var other = new Engine();
            var chart = new Chart();
            // The binding's source is the engine's own collection. stepr of 4 cells of 200/30
            // places bound[0] at -100 + 26.67 = -73.33.
            chart.SetBinding(Chart.ItemsSourceProperty, other.GetChartDataItemsSource(x => x + 1, step: 2, stepr: 4, num: 30, rang: 100, ms: 5));
            var bound = (ObservableCollection<Engine.ChartDataItem>)chart.ItemsSource;
            Assert.Same(other.fChartSource.pChartDataItems, bound);
            Assert.Equal(30, bound.Count);
            Assert.True(ui.PumpUntil(() => bound[0].pX != 0));
            Assert.Equal(-100 + 4 * 200.0 / 30, bound[0].pX, 9);   // step 2 from 2 to 4 cells of 6.67
            Assert.Equal(bound[29].pX + 1, bound[29].pY);
            // A second call with fewer points takes the first one's tick handler off the timer.
            other.RunChartData(x => x, num: 10, rang: 100, ms: 5);
            var fewer = other.fChartSource.pChartDataItems;
            // The replacement collection starts moving as well.
            Assert.True(ui.PumpUntil(() => fewer[0].pX != 0));
            other.Stop();
        }
    }

    [Fact]
    public void Sample_data_of_every_kind_fills_the_list_with_its_values()
    {
        var e = new Engine();
        const int n = 12;
        // Each row gives a kind, the expected return value (null means unchecked) and a check on
        // the list it leaves in pDynamicDatas.
        var kinds = new (Kind kind, int? size, Action<object> check)[]
        {
            (Kind.单位索引, 1, d => Assert.Equal(Enumerable.Range(0, n), (List<int>)d)),
            (Kind.单位随机小数列, 1, d => Assert.All((List<double>)d, v => Assert.InRange(v, 0, 1))),
            (Kind.索引和随机小数列, 2, d => Assert.All((List<Tuple<int, double>>)d, (t, i) => Assert.Equal(i, t.Item1))),
            (Kind.索引和正弦函数列, 2, d => Assert.Equal(0, ((List<Tuple<int, double>>)d)[0].Item2)),
            (Kind.索引和余弦函数列, 2, d => Assert.Equal(1, ((List<Tuple<int, double>>)d)[0].Item2)),
            (Kind.索引正余弦数列, 3, d => Assert.All((List<Tuple<int, double, double>>)d, t => Assert.Equal(1, t.Item2 * t.Item2 + t.Item3 * t.Item3, 9))),
            (Kind.人员表, 7, d => Assert.All((List<Tuple<string, string, string, string, string, string, string>>)d, t =>
                {
                    Assert.Matches("^[老小].[1-9][0-9][0-9]$", t.Item1);
                    Assert.Contains(t.Item2, new[] { "男", "女" });
                    Assert.InRange(int.Parse(t.Item3), 150, 199);
                })),
            (Kind.随机单色矩形, 1, d => Assert.Single(((List<Rectangle>)d).Select(r => r.Fill).Distinct())),
            (Kind.随机杂色矩形, null, d => Assert.All((List<Rectangle>)d, r => Assert.InRange(r.Width, 80, 199))),
            (Kind.随机单色椭圆, 1, d => Assert.All((List<Ellipse>)d, r => Assert.InRange(r.Height, 80, 199))),
            (Kind.索引百内三随机, 4, d => Assert.All((List<Tuple<int, double, double, double>>)d, t => Assert.InRange(t.Item4, 0, 99))),
            (Kind.索引百内五随机, 6, d => Assert.All((List<Tuple<int, double, double, double, double, double>>)d, t => Assert.InRange(t.Item6, 0, 99))),
            (Kind.索引千内六随机, 7, d => Assert.All((List<Tuple<int, double, double, double, double, double, double>>)d, t => Assert.InRange(t.Item7, 0, 999))),
            (Kind.顺序卡片, 1, d => Assert.All((List<Border>)d, (card, i) =>
                {
                    // A card is 150 by 200 and shows its index text, then an ellipse painted with
                    // the card's border brush.
                    Assert.Equal((150.0, 200.0), (card.Width, card.Height));
                    var face = (StackPanel)card.Child;
                    Assert.Equal(i.ToString(), ((TextBlock)face.Children[0]).Text);
                    Assert.Same(card.BorderBrush, ((Ellipse)face.Children[1]).Fill);
                })),
        };
        foreach (var k in kinds)
        {
            // The return value equals the number of fields in each item: 1 for plain values and
            // shapes, 2 for pairs, 7 for seven-field tuples.
            int size = e.GetStaticData(k.kind, n);
            if (k.size != null) Assert.Equal(k.size, size);
            Assert.Equal(n, ((ICollection)e.pDynamicDatas).Count);
            k.check(e.pDynamicDatas);
        }
        // The default kind has no list of its own: without a function it leaves the last one.
        var last = e.pDynamicDatas;
        // Called with no arguments, it returns 1 and leaves the list unchanged.
        Assert.Equal(1, e.GetStaticData());
        Assert.Same(last, e.pDynamicDatas);
    }

    [Fact]
    public void Sample_data_count_outside_5_to_10000_becomes_100_and_a_function_wins_over_the_kind()
    {
        var e = new Engine();
        // Counts of 5 and 10000 are kept, so the bounds are inclusive. 4, 10001 and -3 fall back
        // to 100.
        foreach (var (asked, made) in new[] { (4, 100), (5, 5), (10000, 10000), (10001, 100), (-3, 100) })
        {
            e.GetStaticData(Kind.单位索引, asked);
            Assert.Equal(made, ((List<int>)e.pDynamicDatas).Count);
        }
        // With a function, the kind is ignored: it returns 2 and builds (x, f(x)) pairs, x
        // starting at 0 in even steps of pairs[1].Item1.
        Assert.Equal(2, e.GetStaticData(Kind.人员表, 7, x => 3 * x + 1));
        var pairs = (List<Tuple<double, double>>)e.pDynamicDatas;
        Assert.Equal(7, pairs.Count);
        Assert.Equal(Enumerable.Range(0, 7).Select(i => i * pairs[1].Item1), pairs.Select(p => p.Item1));
        Assert.All(pairs, p => Assert.Equal(3 * p.Item1 + 1, p.Item2));
        // The count rule still applies with a function: 2 is below 5, so 100 pairs are made.
        e.GetStaticData(count: 2, func: x => x);
        Assert.Equal(100, ((List<Tuple<double, double>>)e.pDynamicDatas).Count);
    }
}

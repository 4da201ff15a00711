/*
 * Checks the storyboard helpers in Evbezo.Timeline. The extension methods Transformx, Projectionx,
 * BackgroundFillx, ForegroundStrokex, Opacityx, Widthx and Heightx each build a Storyboard that
 * starts from the element's current value, takes the timing from Cartoon.Geta, and may first give
 * the element a transform, projection or brush of the needed kind. Cartoon.Actions instead makes
 * one Entityx per animated part per element and binds the element to it. The result can be indexed
 * flat, by group name, or by key or position within a group. Combine merges storyboards.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Evbezo.Timeline;
using Xunit;
using TL = System.Windows.Media.Animation.Timeline;

public class CartoonTests
{
    /// <summary>
    /// Picks the one child whose target path ends in "." plus the part plus ")", as in
    /// "(FrameworkElement.RenderTransform).(CompositeTransform.Rotation)". The leading dot keeps
    /// "Y" from matching "RotationY". Single fails the test when the animation is missing or
    /// doubled. Plain paths such as "Opacity" or "FrameworkElement.Height" never match, so those
    /// tests read Children directly.
    /// </summary>
    static T Anim<T>(Storyboard sb, string propertyEnd) where T : TL
    {
        return (T)sb.Children.Single(t => Storyboard.GetTargetProperty(t).Path.EndsWith("." + propertyEnd + ")"));
    }

    [Fact]
    public void Storyboards_animate_from_current_values_with_the_given_timing()
    {
        var fe = new Border { RenderTransform = new TranslateTransform { X = 10, Y = 20 } };
        // Geta's first argument is the duration in ms; the easing function given here is checked
        // below.
        var move = fe.Transformx(Cartoon.GetTrf(100, 200), Cartoon.Geta(800, bgtime: 250, fun: t => t * t));
        Assert.Equal(2, move.Children.Count);
        var x = Anim<DoubleAnimation>(move, "X");
        // From is the transform's current X of 10 and To is the first GetTrf value.
        Assert.Equal((10.0, 100.0), (x.From, x.To));
        Assert.Equal(200, Anim<DoubleAnimation>(move, "Y").To);
        Assert.Same(fe, Storyboard.GetTarget(x));
        Assert.Equal(TimeSpan.FromMilliseconds(800), x.Duration.TimeSpan);
        Assert.Equal(TimeSpan.FromMilliseconds(250), x.BeginTime);    // bgtime is in ms
        // The result shows the function applied eased out, as 1 - f(1 - t): at 0.25 that is 1 -
        // 0.5625 = 0.4375. The 10 is the number of decimal places compared.
        Assert.Equal(1 - 0.75 * 0.75, x.EasingFunction.Ease(0.25), 10); // t*t, eased out

        // A single value passed to GetTrf gives a rotation, so the animation drives Angle.
        Assert.Equal(45, Anim<DoubleAnimation>(new Border().Transformx(Cartoon.GetTrf(45)), "Angle").To);

        // Projection: all twelve parts, From the current PlaneProjection.
        fe.Projection = new PlaneProjection { RotationY = 5 };
        // Six values still give twelve animations. RotationY takes the fifth value (20) and
        // LocalOffsetZ the third (3), and From comes from the existing projection's RotationY of
        // 5.
        var turn = fe.Projectionx(Cartoon.GetPro(1, 2, 3, 10, 20, 30));
        Assert.Equal(12, turn.Children.Count);
        var ry = Anim<DoubleAnimation>(turn, "RotationY");
        Assert.Equal((5.0, 20.0), (ry.From, ry.To));
        Assert.Equal(3, Anim<DoubleAnimation>(turn, "LocalOffsetZ").To);

        // Brushes: Background/Fill and Foreground/Stroke/BorderBrush by element kind.
        var ctrl = new ContentControl { Background = new SolidColorBrush(Colors.Red) };
        var bg = (ColorAnimation)ctrl.BackgroundFillx(new SolidColorBrush(Colors.Blue)).Children.Single();
        Assert.Equal((Colors.Red, Colors.Blue), (bg.From.Value, bg.To.Value));
        Assert.Equal("(FrameworkElement.Background).(SolidColorBrush.Color)", Storyboard.GetTargetProperty(bg).Path);
        var rect = new Rectangle();
        var border = new Border();
        var green = new SolidColorBrush(Colors.Green);
        // A Rectangle with no Fill has no colour to start from, so From is null and a
        // SolidColorBrush is put in for the animation.
        Assert.Null(((ColorAnimation)rect.BackgroundFillx(green).Children[0]).From);
        Assert.IsType<SolidColorBrush>(rect.Fill);   // a brush for the animation to drive
        Func<Storyboard, string> path = sb => Storyboard.GetTargetProperty(sb.Children.Single()).Path;
        // Splitting "(FrameworkElement.Fill).(SolidColorBrush.Color)" on '.' and ')' gives
        // "(FrameworkElement", "Fill", "", …, so index 1 is the brush property that was chosen for
        // that element kind.
        Assert.Equal(new[] { "Fill", "Background", "Foreground", "Stroke", "BorderBrush" },
            new[] { rect.BackgroundFillx(green), border.BackgroundFillx(green), ctrl.ForegroundStrokex(green), rect.ForegroundStrokex(green), border.ForegroundStrokex(green) }
                .Select(sb => path(sb).Split('.', ')')[1]));
        // The Border had no BorderBrush before; ForegroundStrokex gave it one.
        Assert.NotNull(border.BorderBrush);
        // A TextBlock has neither property the helper animates, so the storyboard stays empty
        // rather than throwing.
        Assert.Empty(new TextBlock().BackgroundFillx(green).Children);

        // Opacity and size, From the current value.
        var box = new Border { Width = 50, Height = 60, Opacity = 0.9 };
        var fade = (DoubleAnimation)box.Opacityx(0.5).Children.Single();
        Assert.Equal((0.9, 0.5), (fade.From, fade.To));
        var wide = (DoubleAnimation)box.Widthx(80).Children[0];
        var tall = (DoubleAnimation)box.Heightx(90, Cartoon.Geta(300)).Children[0];
        // Widthx and Heightx also start From the current size; Heightx takes its 300 ms from the
        // Geta argument.
        Assert.Equal((50.0, 80.0, 60.0, 90.0, 300.0), (wide.From.Value, wide.To.Value, tall.From.Value, tall.To.Value, tall.Duration.TimeSpan.TotalMilliseconds));
        Assert.Equal("FrameworkElement.Height", Storyboard.GetTargetProperty(tall).Path);

        // Combine moves the other storyboard's animations into this one.
        var other = box.Opacityx(0);
        // Combine returns the receiver itself with 2 + 1 = 3 children, leaving the other
        // storyboard empty.
        var both = move.Combine(other);
        Assert.Same(move, both);
        Assert.Equal(3, both.Children.Count);
        Assert.Empty(other.Children);
    }

    [Fact]
    public void Transformx_takes_From_only_from_a_transform_of_the_same_kind()
    {
        // Each case holds a current transform with one part set to 4, a target from GetTrf, that
        // part's name, and the number of animations expected for the kind: translate 2, rotate 3,
        // scale 4, skew 4, composite 9.
        var cases = new (Transform current, Transform to, string part, int parts)[]
        {
            (new TranslateTransform { Y = 4 }, Cartoon.GetTrf(1, 1), "Y", 2),
            (new RotateTransform { CenterX = 4 }, Cartoon.GetTrf(90, 5, 5), "CenterX", 3),
            (new ScaleTransform { ScaleY = 4 }, Cartoon.GetTrf(1, 1, 2, 2, TransformType.Scale), "ScaleY", 4),
            (new SkewTransform { AngleX = 4 }, Cartoon.GetTrf(1, 1, TransformType.Skew), "AngleX", 4),
            (new CompositeTransform { Rotation = 4 }, Cartoon.GetTrf(1, 1, 2, 2, TransformType.Coposition), "Rotation", 9),
        };
        for (int i = 0; i < cases.Length; i++)
        {
            var c = cases[i];
            var same = new Border { RenderTransform = c.current };
            // The same kind gives From = 4, and the existing transform instance is kept.
            Assert.Equal(4, Anim<DoubleAnimation>(same.Transformx(c.to), c.part).From);
            Assert.Same(c.current, same.RenderTransform);

            // Another kind gives no From and is replaced by a fresh transform of the wanted kind.
            var otherKind = cases[(i + 1) % cases.Length].current.GetType();
            var other = new Border { RenderTransform = (Transform)Activator.CreateInstance(otherKind) };
            var sb = other.Transformx(c.to);
            Assert.Equal(c.parts, sb.Children.Count);
            Assert.All(sb.Children, t => Assert.Null(((DoubleAnimation)t).From));
            Assert.IsType(c.current.GetType(), other.RenderTransform);
        }

        // Projection likewise: a PlaneProjection is made when missing, with no From.
        var fe = new Border();
        // The Border has no Projection, so none of the animations has a From.
        Assert.All(fe.Projectionx(Cartoon.GetPro(0, 0, 9)).Children, t => Assert.Null(((DoubleAnimation)t).From));
        Assert.IsType<PlaneProjection>(fe.Projection);
    }

    [Fact]
    public void Actions_bind_one_entity_per_element_and_carry_the_timing()
    {
        var a = new Border { Opacity = 1 };
        var b = new Border { Opacity = 1 };
        // Opacity kind with two elements gives one animation each; the repeat count of 2 and the
        // 100 ms begin time are passed on.
        var act = Cartoon.Actions(Cartoon.Geta(600, repeat: 2, bgtime: 100, ct: CartoonType.Opacity), a, b);
        Assert.Equal(2, act.Storyboard.Children.Count);
        Assert.Equal(0, a.Opacity);              // bound to the entity's Valued, which starts at 0
        // act[0] is the first entity in storyboard order; its Da is the DoubleAnimation that went
        // into the storyboard.
        var ea = act[0];
        Assert.Same(ea.Da, act.Storyboard.Children[0]);
        Assert.Same(b, Storyboard.GetTarget(act[1].Da));
        Assert.Equal("Opacity", Storyboard.GetTargetProperty(ea.Da).Path);
        Assert.Equal(TimeSpan.FromMilliseconds(600), ea.Da.Duration.TimeSpan);
        Assert.Equal(TimeSpan.FromMilliseconds(100), ea.Da.BeginTime);
        Assert.Equal(2, ea.Da.RepeatBehavior.Count);
        // Writing Valued sets the animation's To.
        ea.Valued = 0.7;
        Assert.Equal(0.7, ea.Da.To);

        // Colour kinds drive the colour animation.
        var rect = new Rectangle();
        var fill = Cartoon.Actions(Cartoon.Geta(400, ct: CartoonType.Fill), rect);
        Assert.Same(fill[0].Ca, fill.Storyboard.Children.Single());
        Assert.Equal("(FrameworkElement.Fill).(SolidColorBrush.Color)", Storyboard.GetTargetProperty(fill[0].Ca).Path);
        // A colour entity's Valuec starts out Transparent, and the colour animation drives the
        // Fill.
        Assert.Equal(Colors.Transparent, fill[0].Valuec);

        // An entity's own timing and easing.
        ea.SetArgument(new TlArgument(300, bgtime: 40));
        // SetArgument replaces the timing. The new TlArgument carries no easing function, so
        // EasingFunction becomes null.
        Assert.Equal((300.0, 40.0), (ea.Da.Duration.TimeSpan.TotalMilliseconds, ea.Da.BeginTime.Value.TotalMilliseconds));
        Assert.Null(ea.Da.EasingFunction);
        ea.SetEasing(t => t * t * t);
        // The cube is applied eased out as well: 1 - (1 - 0.5)^3 = 0.875.
        Assert.Equal(1 - 0.125, ea.Da.EasingFunction.Ease(0.5), 10);
        // With a null function, the easing returns t unchanged.
        Assert.Equal(0.3, new CustomEasing(null).Ease(0.3), 10);

        // The last value set picks the animation; none set yet cannot go into a storyboard.
        var e = new Entityx();
        // With no value set yet, the entity cannot be added to a storyboard; the test accepts any
        // exception.
        Assert.ThrowsAny<Exception>(() => new Storyboard().Children.Add(e));
        e.Valuec = Colors.Red;
        // Once Valuec is set, the entity converts to its ColorAnimation. SetArgument then times
        // only Ca and leaves Da's duration unset.
        TL asTimeline = e;
        Assert.Same(e.Ca, asTimeline);
        e.SetArgument(new TlArgument(200));
        Assert.Equal(200, e.Ca.Duration.TimeSpan.TotalMilliseconds);
        Assert.False(e.Da.Duration.HasTimeSpan);
    }

    [Fact]
    public void Actions_give_nine_transform_and_twelve_projection_entities_per_element_in_groups()
    {
        var hero = new Border { Name = "hero", RenderTransform = new RotateTransform { Angle = 10 } };
        var plain = new Border();
        var move = Cartoon.Actions(Cartoon.Geta(500, bgtime: 20, ct: CartoonType.Transform), hero, plain);
        // Nine animations per element times two elements; the RotateTransform is replaced by a
        // CompositeTransform.
        Assert.Equal(18, move.Storyboard.Children.Count);
        Assert.IsType<CompositeTransform>(hero.RenderTransform);
        var keys = new[] { "ctx", "cty", "ctskx", "ctsky", "ctscx", "ctscy", "ctr", "ctcx", "ctcy" };
        // A group is found by the element's Name, or by "p" plus the element's position when it
        // has none: plain is second, hence "p1".
        foreach (var name in new[] { "hero", "p1" })
        {
            var group = move[name];
            // groupIndex holds the string key and groupIdx the position within the group, in the
            // same nine-key order for both elements.
            Assert.Equal(keys, group.Select(x => x.groupIndex));
            Assert.Equal(Enumerable.Range(0, 9), group.Select(x => x.groupIdx));
        }
        var rot = move.Get(move["hero"], "ctr");
        Assert.Same(rot, move.Get(move["hero"], 6));
        // A key, a position in the group, and the flat index over the whole storyboard reach the
        // same entity: hero's group comes first, so flat 6 is its "ctr".
        Assert.Same(rot, move[6]);
        Assert.Same(plain, Storyboard.GetTarget(move.Get(move["p1"], "ctx").Da));
        Assert.Equal("(FrameworkElement.RenderTransform).(CompositeTransform.Rotation)", Storyboard.GetTargetProperty(rot.Da).Path);
        Assert.Equal(TimeSpan.FromMilliseconds(20), rot.Da.BeginTime);
        // The first element is named "hero", so no group is called "p0".
        Assert.Empty(move["p0"]);                 // the named element is not "p0"
        // A projection key does not exist in a transform group, so Get throws.
        Assert.ThrowsAny<InvalidOperationException>(() => move.Get(move["hero"], "pprx"));

        var turn = Cartoon.Actions(Cartoon.Geta(500, ct: CartoonType.Projection), plain, new Border());
        Assert.Equal(24, turn.Storyboard.Children.Count);
        Assert.IsType<PlaneProjection>(plain.Projection);
        Assert.Equal(new[] { "ppcrx", "ppcry", "ppcrz", "ppgx", "ppgy", "ppgz", "pplx", "pply", "pplz", "pprx", "ppry", "pprz" },
            turn["p0"].Select(x => x.groupIndex));
        Assert.Equal(12, turn["p1"].Length);
        // Two groups of twelve: the second group's position 11 is flat index 12 + 11 = 23.
        Assert.Same(turn[23], turn.Get(turn["p1"], 11));
        Assert.Equal("(FrameworkElement.Projection).(PlaneProjection.RotationZ)", Storyboard.GetTargetProperty(turn[23].Da).Path);
    }

    [Fact]
    public void Actions_with_no_elements_give_null_and_None_gives_an_empty_storyboard()
    {
        Assert.Null(Cartoon.Actions(Cartoon.Geta(500, ct: CartoonType.Opacity)));
        // A bare null is passed as the element array itself, and that also gives null.
        Assert.Null(Cartoon.Actions(Cartoon.Geta(500, ct: CartoonType.Opacity), null));
        // Geta without ct makes Actions return an empty storyboard, even though a Border was
        // given.
        Assert.Empty(Cartoon.Actions(Cartoon.Geta(500), new Border()).Storyboard.Children);
    }
}

/*
 * Builds Storyboards that animate a FrameworkElement's render transform, plane projection, brush
 * colors, opacity, width or height toward target values, and supplies helpers that make those
 * targets and the timing argument. Each builder uses default timing when no TlArgument is given
 * and copies its timing fields into every child animation. It installs a transform or projection
 * of the needed type, or a brush where none is set, so that the property path resolves. It then
 * returns the Storyboard without starting it. Combine moves one Storyboard's children into another
 * for chaining. Actions instead creates Entityx timelines per element and property, using the slot
 * and key helpers at the end.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Windows.Data;

namespace Evbezo.Timeline
{
    /// <summary>
    /// Helper class, used to create Storyboards
    /// </summary> 
    /// <example>
    ///  <code>
    ///    var SB= this.Transformx(new TranslateTransform() { X = 500, Y = 500 }, Cartoon.Geta(10000)).Combine(this.Opacityx(0.5, Cartoon.Geta(20000)));
    /// </code> 
    /// </example>
	public static class Cartoon
	{
        /// <summary>
        /// Create Narguments, duration is mandatory, others parameters are optional
        /// </summary>
        /// <param name="durationv">The length of time for which a Timeline is active, measured in milliseconds as a Double.</param>
        /// <param name="repeat">The number of times that the timeline repeats. The default is 1.</param>
        /// <param name="rever">A value that indicates whether the current timeline plays in forward and then in reverse.</param>
        /// <param name="fun">A function to produce Easing effect.</param>
        /// <param name="bgtime">The amount of time to wait, measured in milliseconds as a Double.</param>
        /// <param name="ct">Type of the current Animation.</param>
        /// <returns>The resulting TLA.</returns>
        public static TlArgument Geta(double durationv,
            double repeat = 1,
            bool rever = false,
            Func<double, double> fun = null,
            double bgtime = 0,
            CartoonType ct = CartoonType.None)
        {
            // The object initializer runs after the constructor, so the null easing passed in is
            // replaced by a CustomEasing wrapping fun, and this wrapping happens even when fun is
            // left null. Every other parameter reaches the TlArgument constructor unchanged and in
            // the same order. For example, Geta(10000) yields duration 10000, repeat 1, no
            // reverse, begin time 0 and CartoonType.None.
            return new TlArgument(durationv, repeat, rever, null, bgtime, ct) { easingFunction=new CustomEasing(fun)};
        }

        /// <summary>
        ///  Get Transform instance, which used in Transformx(),default is TranslateTransform
        /// </summary>
        /// <param name="x">TranslateTransform:X</param>
        /// <param name="y">TranslateTransform:Y</param>
        /// <returns></returns>
        public static Transform GetTrf(double x, double y)
        {
            // Transformx's TranslateTransform branch animates only X and Y, so this is the
            // lightest target to pass it.
            return new TranslateTransform(){X=x,Y=y};
        }
        /// <summary>
        ///  Get Transform instance, which used in Transformx()
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="tt">ScaleX or SkewX...</param>
        /// <returns></returns>
        public static Transform GetTrf(double x,double y,TransformType tt)
        {
            // tf stays null for any TransformType other than the three handled below, and
            // Transformx given a null target returns an empty Storyboard.
            Transform tf = null;
            switch (tt)
            {
                // The center is left at 0, and Transformx animates CenterX and CenterY as well, so
                // an element whose current ScaleTransform has a nonzero center sees that center
                // move toward 0 while it scales.
                case TransformType.Scale:
                    tf = new ScaleTransform() { ScaleX = x, ScaleY = y };
                    break;
                case TransformType.Skew:
                    tf = new SkewTransform() { AngleX = x, AngleY = y };
                    break;
                // Only the translation is set, and the other seven CompositeTransform properties
                // keep their defaults. Transformx animates all nine, so those seven are driven
                // toward the defaults too.
                case TransformType.Coposition:
                    tf = new CompositeTransform() { TranslateX = x, TranslateY = y };
                    break;
            }
            return tf;
        }
        /// <summary>
        ///  Get Transform instance, which used in Transformx()
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="cx"></param>
        /// <param name="cy"></param>
        /// <param name="tt"></param>
        /// <returns></returns>
        public static Transform GetTrf(double x, double y,double cx,double cy,TransformType tt)
        {
          // Same three cases as the overload above, with the center given explicitly. Any other
          // TransformType again returns null.
          Transform tf = null;
            switch (tt)
            {
                case TransformType.Scale:
 
                    // The center set here becomes the To value of the center animations in
                    // Transformx. For example, a current CenterX of 0 moves to cx over the same
                    // duration as the scale.
                    tf = new ScaleTransform() { ScaleX = x, ScaleY = y, CenterX = cx, CenterY = cy };
                    break;
                case TransformType.Skew:
                    
                        tf = new SkewTransform() { AngleX = x, AngleY = y, CenterX = cx, CenterY = cy };
                    break;
                case TransformType.Coposition:
                        // Here the center is explicit, but scale, skew and rotation still hold
                        // CompositeTransform defaults and are animated toward them.
                        tf = new CompositeTransform() { TranslateX = x, TranslateY = y, CenterX = cx, CenterY = cy };
                    break;
            }
            return tf;
        }
        /// <summary>
        /// Get RotateTransform instance, which used in Transformx() 
        /// </summary>
        /// <param name="rotate">RotateTransform:Angle</param>
        /// <returns></returns>
        public static Transform GetTrf(double rotate)
        {
            // The center stays at 0. Transformx animates Angle, CenterX and CenterY together, so
            // an element rotating about CenterX 50 has that center slide to 0 during the turn.
            return new RotateTransform() { Angle = rotate };
        }
        /// <summary>
        /// Get RotateTransform instance, which used in Transformx()
        /// </summary>
        /// <param name="rotate">RotateTransform:Angle</param>
        /// <param name="cx">RotateTransform:CenterX</param>
        /// <param name="cy">RotateTransform:CenterY</param>
        /// <returns></returns>
        public static Transform GetTrf(double rotate,double cx,double cy)
        {
            // The explicit center keeps the pivot where the caller wants it during the animation,
            // instead of letting it drift toward 0.
            return new RotateTransform() { Angle = rotate,CenterX=cx,CenterY=cy };
        }

        /// <summary>
        /// Get PlaneProjection instance, which used Projectionx()
        /// </summary>
        /// <param name="lx"></param>
        /// <param name="ly"></param>
        /// <param name="lz"></param>
        /// <returns></returns>
        public static PlaneProjection GetPro(double lx,double ly,double lz)
        {
            // Rotation, global offset and center of rotation keep a fresh PlaneProjection's
            // values. Projectionx animates those properties toward them as well, so an element
            // already rotated turns back while it moves.
            return new PlaneProjection() { LocalOffsetX = lx, LocalOffsetY = ly, LocalOffsetZ = lz };
        }
        /// <summary>
        ///  Get PlaneProjection instance, which used Projectionx()
        /// </summary>
        /// <param name="lx"></param>
        /// <param name="ly"></param>
        /// <param name="lz"></param>
        /// <param name="rx"></param>
        /// <param name="ry"></param>
        /// <param name="rz"></param>
        /// <returns></returns>
        public static PlaneProjection GetPro(double lx, double ly, double lz,double rx,double ry,double rz)
        {
            // Local offsets and rotations are set, while global offset and center of rotation keep
            // the values a new PlaneProjection starts with.
            PlaneProjection pp = new PlaneProjection();
            pp.LocalOffsetX = lx;
            pp.LocalOffsetY = ly;
            pp.LocalOffsetZ = lz;
            pp.RotationX = rx;
            pp.RotationY = ry;
            pp.RotationZ = rz;
            return pp;
        }
        /// <summary>
        /// Create Storyboard about transformation
        /// </summary>
        /// <param name="fe">FrameworkElement object</param>
        /// <param name="to">New values for Transform instance.The type of the Transform is restricted to TranslateTransform,RotateTransform,ScaleTransform, SkewTransform and CompositeTransform</param>
        /// <param name="sbd">Transformavle additional arguments of the Storyboard</param>
        /// <returns></returns>
        public static Storyboard Transformx(this FrameworkElement fe, Transform to, TlArgument sbd=default(TlArgument))
		{
            // Each path has two steps: the element's RenderTransform, then a property qualified by
            // a concrete transform type. The second step resolves only while RenderTransform
            // actually holds that type, which is why every branch below installs a matching
            // transform when the current one differs.
            const string transformX = "(FrameworkElement.RenderTransform).(TranslateTransform.X)";
            const string transformY = "(FrameworkElement.RenderTransform).(TranslateTransform.Y)";
            const string angle = "(FrameworkElement.RenderTransform).(RotateTransform.Angle)";
            const string rtcenterX = "(FrameworkElement.RenderTransform).(RotateTransform.CenterX)";
            const string rtcenterY = "(FrameworkElement.RenderTransform).(RotateTransform.CenterY)";
            const string scx = "(FrameworkElement.RenderTransform).(ScaleTransform.ScaleX)";
            const string scy = "(FrameworkElement.RenderTransform).(ScaleTransform.ScaleY)";
            const string sccx = "(FrameworkElement.RenderTransform).(ScaleTransform.CenterX)";
            const string sccy = "(FrameworkElement.RenderTransform).(ScaleTransform.CenterY)";
            const string skewax = "(FrameworkElement.RenderTransform).(SkewTransform.AngleX)";
            const string skeway = "(FrameworkElement.RenderTransform).(SkewTransform.AngleY)";
            const string skewcx = "(FrameworkElement.RenderTransform).(SkewTransform.CenterX)";
            const string skewcy = "(FrameworkElement.RenderTransform).(SkewTransform.CenterY)";
            const string ctfx = "(FrameworkElement.RenderTransform).(CompositeTransform.TranslateX)";
            const string ctfy = "(FrameworkElement.RenderTransform).(CompositeTransform.TranslateY)";
            const string ctskx = "(FrameworkElement.RenderTransform).(CompositeTransform.SkewX)";
            const string ctsky = "(FrameworkElement.RenderTransform).(CompositeTransform.SkewY)";
            const string ctscx = "(FrameworkElement.RenderTransform).(CompositeTransform.ScaleX)";
            const string ctscy = "(FrameworkElement.RenderTransform).(CompositeTransform.ScaleY)";
            const string ctrotatin = "(FrameworkElement.RenderTransform).(CompositeTransform.Rotation)";
            const string ctcx = "(FrameworkElement.RenderTransform).(CompositeTransform.CenterX)";
            const string ctcy = "(FrameworkElement.RenderTransform).(CompositeTransform.CenterY)";


            // An omitted sbd arrives as default(TlArgument) and is replaced by duration 500,
            // repeat 1, no reverse, no easing, begin time 0 and CartoonType.None, in the
            // positional order Geta uses. A caller-built argument that equals the default is
            // replaced as well.
            if (sbd.Equals(default(TlArgument)))
            {
                sbd = new TlArgument(500, 1, false, null, 0, CartoonType.None);
            }
            // Stays empty and is returned as is when to is null or of a type with no branch below,
            // such as a TransformGroup. In that case RenderTransform is left untouched.
            Storyboard sb = new Storyboard();
            // The runtime type of to picks one branch. Each branch builds one DoubleAnimation per
            // property of that transform type and takes To from the same property of to.
            if (to is TranslateTransform)
            {
                var t = to as TranslateTransform;
                // Every child copies the same timing fields from sbd, so all of them start, last,
                // repeat and reverse together. They also share one easing function object.
                var da = new DoubleAnimation
                {
                    To = t.X,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                var db = new DoubleAnimation
                {
                    To = t.Y,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                // When the element already carries a TranslateTransform, its current X and Y
                // become From, so the move starts where the element is now. For example, X 100
                // goes to t.X 500 in the class example.
                var ntfm = fe.RenderTransform as TranslateTransform;
                if (ntfm != null)
                {
                    da.From = ntfm.X;
                    db.From = ntfm.Y;
                }
                else
                {
                    // Any other transform, or none, is discarded and a fresh TranslateTransform is
                    // installed so the paths resolve. From stays unset, so each animation starts
                    // from the new instance's own values of 0.
                    ntfm = new TranslateTransform();
                    fe.RenderTransform = ntfm;
                }
                // The target is the element itself, and the path walks from it into
                // RenderTransform. Both animations need a path and a target before the Storyboard
                // can resolve them.
                Storyboard.SetTargetProperty(da, new PropertyPath(transformX)); 
                Storyboard.SetTargetProperty(db, new PropertyPath(transformY));
                Storyboard.SetTarget(da, fe);
                Storyboard.SetTarget(db, fe);
                sb.Children.Add(da);
                sb.Children.Add(db);
            }

            else if (to is RotateTransform)
            {
                // Three animations: Angle, CenterX and CenterY. Because the centers are animated
                // too, a target from GetTrf(rotate) pulls the pivot toward 0 while the angle
                // changes.
                var rot = to as RotateTransform;
                var da1 = new DoubleAnimation
                {
                    To = rot.Angle,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                // CenterX is animated toward the target's CenterX, not kept, so the pivot moves
                // during the rotation unless both transforms share a center.
                var db1 = new DoubleAnimation
                {
                    To = rot.CenterX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                var dc1 = new DoubleAnimation
                {
                    To = rot.CenterY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                // An existing RotateTransform supplies all three start values. Otherwise its
                // replacement starts at angle 0 with its center at 0.
                var trf = fe.RenderTransform as RotateTransform;
                if (trf != null)
                {
                    da1.From = trf.Angle;
                    db1.From = trf.CenterX;
                    dc1.From = trf.CenterY;
                }
                else
                {
                    // Replacing RenderTransform discards whatever transform the element had
                    // before, including one set in markup.
                    trf = new RotateTransform();
                    fe.RenderTransform = trf;
                }

                Storyboard.SetTargetProperty(da1, new PropertyPath(angle));
                Storyboard.SetTargetProperty(db1, new PropertyPath(rtcenterX));
                Storyboard.SetTargetProperty(dc1, new PropertyPath(rtcenterY));
                Storyboard.SetTarget(da1, fe);
                Storyboard.SetTarget(db1, fe);
                Storyboard.SetTarget(dc1, fe);

                sb.Children.Add(da1);
                sb.Children.Add(db1);
                sb.Children.Add(dc1);
            }
            else if (to is ScaleTransform)
            {
                // Four animations: ScaleX, ScaleY, CenterX and CenterY. As with rotation, the
                // center travels toward the target's center.
                var scale = to as ScaleTransform;
                var daa = new DoubleAnimation
                {
                    To = scale.ScaleX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                var dbb = new DoubleAnimation
                {
                    To = scale.ScaleY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                var dcc = new DoubleAnimation
                {
                    To = scale.CenterX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var ddc = new DoubleAnimation
                {
                    To = scale.CenterY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                // An existing ScaleTransform supplies all four start values, matched by variable
                // rather than by the order of the assignments.
                var trft = fe.RenderTransform as ScaleTransform;
                if (trft != null)
                {
                    daa.From = trft.ScaleX;
                    dcc.From = trft.CenterX;
                    ddc.From = trft.CenterY;
                    dbb.From = trft.ScaleY;
                }else
                {
                    // A new ScaleTransform starts at scale 1 with its center at 0, and those
                    // values become the start point.
                    trft = new ScaleTransform();
                    fe.RenderTransform = trft;
                }
                // Children are added in the order X, CenterX, CenterY, Y. This order does not
                // change timing, because every child has the same BeginTime.
                Storyboard.SetTargetProperty(daa, new PropertyPath(scx));
                Storyboard.SetTargetProperty(dcc, new PropertyPath(sccx));
                Storyboard.SetTargetProperty(ddc, new PropertyPath(sccy));
                Storyboard.SetTargetProperty(dbb, new PropertyPath(scy));
                Storyboard.SetTarget(daa, fe);
                Storyboard.SetTarget(dcc, fe);
                Storyboard.SetTarget(ddc, fe);
                Storyboard.SetTarget(dbb, fe);
                sb.Children.Add(daa);
                sb.Children.Add(dcc);
                sb.Children.Add(ddc);
                sb.Children.Add(dbb);
            }
            else if (to is SkewTransform)
            {
                // Skew animates AngleX, AngleY, CenterX and CenterY, with the same center behavior
                // as rotation and scale.
                var skew = to as SkewTransform;
                var a = new DoubleAnimation
                {
                    To = skew.AngleX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                var b = new DoubleAnimation
                {
                    To = skew.AngleY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };


                var c = new DoubleAnimation
                {
                    To = skew.CenterX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                var d = new DoubleAnimation
                {
                    To = skew.CenterY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                // An existing SkewTransform supplies start values. Otherwise a new SkewTransform
                // with zero angles replaces the current transform.
                var set = fe.RenderTransform as SkewTransform;
                if (set!=null)
                {
                    a.From = set.AngleX;
                    c.From = set.CenterX;
                    d.From = set.CenterY;
                    b.From = set.AngleY;
                }else
                {
                    set = new SkewTransform();
                    fe.RenderTransform = set;
                }

                // Each path must name the property its animation took To from: a and b are the
                // angles, and c and d are the center.
                Storyboard.SetTargetProperty(a, new PropertyPath(skewax));
                Storyboard.SetTargetProperty(c, new PropertyPath(skewcx));
                Storyboard.SetTargetProperty(d, new PropertyPath(skewcy));
                Storyboard.SetTargetProperty(b, new PropertyPath(skeway));
                Storyboard.SetTarget(a, fe);
                Storyboard.SetTarget(c, fe);
                Storyboard.SetTarget(d, fe);
                Storyboard.SetTarget(b, fe);
                sb.Children.Add(a);
                sb.Children.Add(c);
                sb.Children.Add(d);
                sb.Children.Add(b);
              }
            else if(to is CompositeTransform)
            {
                // All nine CompositeTransform properties are animated. A target made by GetTrf(x,
                // y, TransformType.Coposition), which sets only the translation, therefore also
                // drives scale, skew, rotation and center toward a fresh CompositeTransform's
                // values. For example, a current Rotation of 30 turns back to 0.
                var comp = to as CompositeTransform;
                var da2 = new DoubleAnimation
                {
                    To = comp.TranslateX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                var db2 = new DoubleAnimation
                {
                    To = comp.CenterX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                var dc2 = new DoubleAnimation
                {
                    To = comp.CenterY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var dd2 = new DoubleAnimation
                {
                    To = comp.TranslateY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var de2 = new DoubleAnimation
                {
                    To = comp.ScaleX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var df2 = new DoubleAnimation
                {
                    To = comp.ScaleY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var dg2 = new DoubleAnimation
                {
                    To = comp.SkewX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var dh2 = new DoubleAnimation
                {
                    To = comp.SkewY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var di2 = new DoubleAnimation
                {
                    To = comp.Rotation,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                // Start values are read property by property. The variable names do not follow
                // property order (db2 and dc2 are the center animations, dd2 is TranslateY), so
                // match each one by its To source.
                var set6 = fe.RenderTransform as CompositeTransform;
                if (set6!=null)
                {
                    da2.From = set6.TranslateX;
                    dd2.From = set6.TranslateY;
                    db2.From = set6.CenterX;
                    dc2.From = set6.CenterY;
                    de2.From = set6.ScaleX;
                    df2.From = set6.ScaleY;
                    dg2.From = set6.SkewX;
                    dh2.From = set6.SkewY;
                    di2.From = set6.Rotation;
                }
                else
                {
                    // A new CompositeTransform replaces any other transform, and its defaults then
                    // serve as the start values.
                    set6 = new CompositeTransform();
                    fe.RenderTransform = set6;
                }

                // Paths are attached by variable, not by creation order. For example, db2 took
                // comp.CenterX and gets ctcx, and keeping these pairs aligned is what makes each
                // property animate toward its own target.
                Storyboard.SetTargetProperty(da2, new PropertyPath(ctfx));
                Storyboard.SetTargetProperty(dd2, new PropertyPath(ctfy));
                Storyboard.SetTargetProperty(de2, new PropertyPath(ctscx));
                Storyboard.SetTargetProperty(df2, new PropertyPath(ctscy));
                Storyboard.SetTargetProperty(dg2, new PropertyPath(ctskx));
                Storyboard.SetTargetProperty(dh2, new PropertyPath(ctsky));
                Storyboard.SetTargetProperty(di2, new PropertyPath(ctrotatin));
                Storyboard.SetTargetProperty(db2, new PropertyPath(ctcx));
                Storyboard.SetTargetProperty(dc2, new PropertyPath(ctcy));
               
                Storyboard.SetTarget(da2, fe);
                Storyboard.SetTarget(db2, fe);
                Storyboard.SetTarget(dc2, fe);
                Storyboard.SetTarget(dd2, fe);
                Storyboard.SetTarget(de2, fe);
                Storyboard.SetTarget(df2, fe);
                Storyboard.SetTarget(dg2, fe);
                Storyboard.SetTarget(dh2, fe);
                Storyboard.SetTarget(di2, fe);
             
                sb.Children.Add(da2);
                sb.Children.Add(db2);
                sb.Children.Add(dc2);
                sb.Children.Add(dd2);
                sb.Children.Add(de2);
                sb.Children.Add(df2);
                sb.Children.Add(dg2);
                sb.Children.Add(dh2);
                sb.Children.Add(di2);

            }
			// The Storyboard is returned without being started. All of its children target fe, so
			// it can be begun on its own or merged with Combine first.
			return sb;
		}
        /// <summary>
        /// Create Storyboard about 3D projection
        /// </summary>
        /// <param name="fe">FrameworkElement object to be animated.</param>
        /// <param name="to">target Projection,which applied now</param>
        /// <param name="sbd">Additional arguments of Storyboard</param>
        /// <returns></returns>
        public static Storyboard Projectionx(this FrameworkElement fe,Projection to, TlArgument sbd=default(TlArgument))
		{
            // These two-step paths resolve only while Projection holds a PlaneProjection, which
            // the branch below ensures before targeting.
            const string cx = "(FrameworkElement.Projection).(PlaneProjection.CenterOfRotationX)";
            const string cy = "(FrameworkElement.Projection).(PlaneProjection.CenterOfRotationY)";
            const string cz = "(FrameworkElement.Projection).(PlaneProjection.CenterOfRotationZ)";
            const string gx = "(FrameworkElement.Projection).(PlaneProjection.GlobalOffsetX)";
            const string gy = "(FrameworkElement.Projection).(PlaneProjection.GlobalOffsetY)";
            const string gz = "(FrameworkElement.Projection).(PlaneProjection.GlobalOffsetZ)";
            const string lx = "(FrameworkElement.Projection).(PlaneProjection.LocalOffsetX)";
            const string ly = "(FrameworkElement.Projection).(PlaneProjection.LocalOffsetY)";
            const string lz = "(FrameworkElement.Projection).(PlaneProjection.LocalOffsetZ)";
            const string rx = "(FrameworkElement.Projection).(PlaneProjection.RotationX)";
            const string ry = "(FrameworkElement.Projection).(PlaneProjection.RotationY)";
            const string rz = "(FrameworkElement.Projection).(PlaneProjection.RotationZ)";

            // Same default timing substitution as in Transformx.
            if (sbd.Equals(default(TlArgument)))
            {
                sbd = new TlArgument(500, 1, false, null, 0, CartoonType.None);
            }
            Storyboard sb = new Storyboard();
            // Only a PlaneProjection target is handled. Any other Projection, or null, yields an
            // empty Storyboard and leaves fe.Projection unchanged.
            if (to is PlaneProjection)
            {
                var pp = to as PlaneProjection;
                // Twelve animations, one per PlaneProjection property: center of rotation, global
                // offset, local offset and rotation, each on X, Y and Z. All take To from pp, so a
                // target from GetPro(lx, ly, lz) also sends rotation, global offset and center
                // toward a fresh PlaneProjection's values.
                var da = new DoubleAnimation
                {
                    To = pp.CenterOfRotationX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                var db = new DoubleAnimation
                {
                    To = pp.CenterOfRotationY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var dc = new DoubleAnimation
                {
                    To = pp.CenterOfRotationZ,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var dd = new DoubleAnimation
                {
                    To = pp.GlobalOffsetX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var de = new DoubleAnimation
                {
                    To = pp.GlobalOffsetY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var df = new DoubleAnimation
                {
                    To = pp.GlobalOffsetZ,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var dg = new DoubleAnimation
                {
                    To = pp.LocalOffsetX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };

                var dh = new DoubleAnimation
                {
                    To = pp.LocalOffsetY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var di = new DoubleAnimation
                {
                    To = pp.LocalOffsetZ,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var dj = new DoubleAnimation
                {
                    To = pp.RotationX,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var dk = new DoubleAnimation
                {
                    To = pp.RotationY,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var dl = new DoubleAnimation
                {
                    To = pp.RotationZ,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                // An existing PlaneProjection gives all twelve start values, assigned in the same
                // da to dl order in which the animations were created.
                var set = fe.Projection as PlaneProjection;
                if (set != null)
                {
                    da.From = set.CenterOfRotationX;
                    db.From = set.CenterOfRotationY;
                    dc.From = set.CenterOfRotationZ;
                    dd.From = set.GlobalOffsetX;
                    de.From = set.GlobalOffsetY;
                    df.From = set.GlobalOffsetZ;
                    dg.From = set.LocalOffsetX;
                    dh.From = set.LocalOffsetY;
                    di.From = set.LocalOffsetZ;
                    dj.From = set.RotationX;
                    dk.From = set.RotationY;
                    dl.From = set.RotationZ;
                    
                }
                else
                {
                    // Any other projection, or none, is replaced by a new PlaneProjection, whose
                    // own values become the start point.
                    set = new PlaneProjection();
                    fe.Projection = set;
                }

                // Path constants pair with animations in order da to dl, mirroring the To sources
                // above. Keep the three lists aligned when a property is added.
                Storyboard.SetTargetProperty(da, new PropertyPath(cx));
                Storyboard.SetTargetProperty(db, new PropertyPath(cy));
                Storyboard.SetTargetProperty(dc, new PropertyPath(cz));
                Storyboard.SetTargetProperty(dd, new PropertyPath(gx));
                Storyboard.SetTargetProperty(de, new PropertyPath(gy));
                Storyboard.SetTargetProperty(df, new PropertyPath(gz));
                Storyboard.SetTargetProperty(dg, new PropertyPath(lx));
                Storyboard.SetTargetProperty(dh, new PropertyPath(ly));
                Storyboard.SetTargetProperty(di, new PropertyPath(lz));
                Storyboard.SetTargetProperty(dj, new PropertyPath(rx));
                Storyboard.SetTargetProperty(dk, new PropertyPath(ry));
                Storyboard.SetTargetProperty(dl, new PropertyPath(rz));

                Storyboard.SetTarget(da, fe);
                Storyboard.SetTarget(db, fe);
                Storyboard.SetTarget(dc, fe);
                Storyboard.SetTarget(dd, fe);
                Storyboard.SetTarget(de, fe);
                Storyboard.SetTarget(df, fe);
                Storyboard.SetTarget(dg, fe);
                Storyboard.SetTarget(dh, fe);
                Storyboard.SetTarget(di, fe);
                Storyboard.SetTarget(dj, fe);
                Storyboard.SetTarget(dk, fe);
                Storyboard.SetTarget(dl, fe);

                sb.Children.Add(da);
                sb.Children.Add(db);
                sb.Children.Add(dc);
                sb.Children.Add(dd);
                sb.Children.Add(de);
                sb.Children.Add(df);
                sb.Children.Add(dg);
                sb.Children.Add(dh);
                sb.Children.Add(di);
                sb.Children.Add(dj);
                sb.Children.Add(dk);
                sb.Children.Add(dl);

            }
			return sb;
		}
        /// <summary>
        /// Animates the Background to the specified color.
        /// </summary>
        /// <param name="fe">FrameworkElement object, which Background property must be existed </param>
        /// <param name="to">New value for Background property</param>
        /// <param name="sbd">Additional arguments of target Storyboard</param>
        /// <returns></returns>
        public static Storyboard BackgroundFillx(this FrameworkElement fe, SolidColorBrush to, TlArgument sbd = default(TlArgument))
        {
            // The Border branch reuses the background path because Border exposes Background, not
            // Fill. Both paths need a SolidColorBrush in the property for their second step to
            // resolve.
            const string background = "(FrameworkElement.Background).(SolidColorBrush.Color)";
            const string fill = "(FrameworkElement.Fill).(SolidColorBrush.Color)";
            // Same default timing substitution as the other builders.
            if (sbd.Equals(default(TlArgument)))
            {
                sbd = new TlArgument(500, 1, false, null, 0, CartoonType.None);
            }
            Storyboard sb = new Storyboard();
            // Control is checked first, then Shape, then Border. An element of any other kind,
            // such as a Panel, gets an empty Storyboard.
            if (fe is Control)
            {
                // Only to.Color is read, so to must not be null when any branch is taken. The
                // brush object passed in is never attached to the element.
                var da = new ColorAnimation
                {
                    To = to.Color,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var ctrl = fe as Control;
                // A current SolidColorBrush supplies From. A brush of another kind leaves From
                // unset and is kept as it is.
                if (ctrl != null&&ctrl.Background!=null&&ctrl.Background is SolidColorBrush)
                {
                    da.From = (ctrl.Background as SolidColorBrush).Color;
                }
                // A null Background receives a new SolidColorBrush so the SolidColorBrush.Color
                // step of the path has an object to resolve against.
                if (ctrl.Background == null)
                {
                    ctrl.Background = new SolidColorBrush();
                }
                // The path starts at the element, so the target is fe itself rather than the
                // brush.
                Storyboard.SetTargetProperty(da, new PropertyPath(background));
                Storyboard.SetTarget(da, fe);
                sb.Children.Add(da);
            }
            else if(fe is Shape)
            {
                // Shapes are animated through Fill instead of Background, with the same rules for
                // From and for a missing brush.
                var da = new ColorAnimation
                {
                    To = to.Color,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var ctrl = fe as Shape;
                if (ctrl != null&&ctrl.Fill!=null && ctrl.Fill is SolidColorBrush)
                {
                    da.From = (ctrl.Fill as SolidColorBrush).Color;
                }
                // Only a null Fill is replaced, so an existing non-solid Fill stays in place.
                if (ctrl.Fill == null)
                {
                    ctrl.Fill = new SolidColorBrush();
                }
                Storyboard.SetTargetProperty(da, new PropertyPath(fill));
                Storyboard.SetTarget(da, fe);
                sb.Children.Add(da);
            }else if(fe is Border)
            {
                var da = new ColorAnimation
                {
                    To = to.Color,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var ctrl = fe as Border;
                // Border follows the Control rules, but on Border.Background.
                if (ctrl != null&&ctrl.Background!=null && ctrl.Background is SolidColorBrush)
                {
                    da.From = (ctrl.Background as SolidColorBrush).Color;
                }
                // The brush is created only when Background is null, so a solid background already
                // set keeps its identity and is animated in place.
                if (ctrl.Background == null)
                {
                    ctrl.Background = new SolidColorBrush();
                }
                Storyboard.SetTargetProperty(da, new PropertyPath(background));
                Storyboard.SetTarget(da, fe);
                sb.Children.Add(da);
            }
            // Holds exactly one ColorAnimation for the three handled element kinds and none
            // otherwise.
            return sb;
        }
        /// <summary>
        /// Animates the Foreground of a Control,or the Stroke of a Shape,or the BorderBrush of a Border 
        /// </summary>
        /// <param name="fe">FrameworkElement object, which Foreground|Stroke|BorderBrush property must be existed </param>
        /// <param name="to">New value for the Foreground|Stroke|BorderBrush,which the animation animates to.</param>
        /// <param name="sbd">Additional arguments of target Storyboard</param>
        /// <returns></returns>
        public static Storyboard ForegroundStrokex(this FrameworkElement fe, SolidColorBrush to, TlArgument sbd = default(TlArgument))
        {
            // Three paths, one per branch: Control.Foreground, Shape.Stroke and
            // Border.BorderBrush, each stepping into SolidColorBrush.Color.
            const string fore = "(FrameworkElement.Foreground).(SolidColorBrush.Color)";
            const string stroke = "(FrameworkElement.Stroke).(SolidColorBrush.Color)";
            const string border = "(FrameworkElement.BorderBrush).(SolidColorBrush.Color)";
            // Same default timing substitution as the other builders.
            if (sbd.Equals(default(TlArgument)))
            {
                sbd = new TlArgument(500, 1, false, null, 0, CartoonType.None);
            }
            Storyboard sb = new Storyboard();
            // Same dispatch order and brush rules as BackgroundFillx. Other element kinds return
            // an empty Storyboard.
            if (fe is Control)
            {
                var da = new ColorAnimation
                {
                    To = to.Color,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                var ctrl = fe as Control;
                // A solid Foreground supplies From. Any other brush kind leaves From unset.
                if (ctrl != null&&ctrl.Foreground!=null && ctrl.Foreground is SolidColorBrush)
                {
                    da.From = (ctrl.Foreground as SolidColorBrush).Color;
                }
                // A null Foreground is given a SolidColorBrush so the path can resolve.
                if (ctrl.Foreground == null)
                {
                    ctrl.Foreground = new SolidColorBrush();
                }
                Storyboard.SetTargetProperty(da, new PropertyPath(fore));
                Storyboard.SetTarget(da, fe);
                sb.Children.Add(da);
            }
            else if (fe is Shape)
            {
                var da = new ColorAnimation
                {
                    To = to.Color,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                // For shapes, Stroke is the property animated toward to.Color.
                var ctrl = fe as Shape;
                if (ctrl != null && ctrl.Stroke != null && ctrl.Stroke is SolidColorBrush)
                {
                    da.From = (ctrl.Stroke as SolidColorBrush).Color;
                }
                // A shape without a Stroke gets a new SolidColorBrush before targeting.
                if(ctrl.Stroke==null)
                {
                    ctrl.Stroke = new SolidColorBrush();
                }
                Storyboard.SetTargetProperty(da, new PropertyPath(stroke));
                Storyboard.SetTarget(da, fe);
                sb.Children.Add(da);
            }
            else if (fe is Border)
            {
                var da = new ColorAnimation
                {
                    To = to.Color,
                    AutoReverse = sbd.autoReverse,
                    BeginTime = sbd.beginTime,
                    Duration = sbd.duration,
                    EasingFunction = sbd.easingFunction,
                    FillBehavior = sbd.fillBehavior,
                    RepeatBehavior = sbd.repeatBehavior,
                    SpeedRatio = sbd.SpeedRatio
                };
                // For Border, the outline brush is BorderBrush, which is why the third path
                // constant is used here.
                var ctrl = fe as Border;
                if (ctrl != null && ctrl.BorderBrush != null && ctrl.BorderBrush is SolidColorBrush)
                {
                    da.From = (ctrl.BorderBrush as SolidColorBrush).Color;
                }
                // Only a null BorderBrush is replaced.
                if (ctrl.BorderBrush == null)
                {
                    ctrl.BorderBrush = new SolidColorBrush();
                }
                Storyboard.SetTargetProperty(da, new PropertyPath(border));
                Storyboard.SetTarget(da, fe);
                sb.Children.Add(da);
            }
            // One ColorAnimation for Control, Shape or Border, and none otherwise.
            return sb;
        }
        /// <summary>
        /// Animates the value of the Opacity property.
        /// </summary>
        /// <param name="fe">FrameworkElement object</param>
        /// <param name="to">Target value for the Opacity,which the animation animates to.</param>
        /// <param name="sbd">Additional arguments of target Storyboard</param>
        /// <returns></returns>
        public static Storyboard Opacityx(this FrameworkElement fe,double to, TlArgument sbd = default(TlArgument))
        {
            // A one-step path, since Opacity belongs to the element itself and needs no
            // intermediate object to exist.
            const string opacity = "FrameworkElement.Opacity";

            // Same default timing substitution as the other builders.
            if (sbd.Equals(default(TlArgument)))
            {
                sbd = new TlArgument(500, 1, false, null, 0, CartoonType.None);
            }
            Storyboard sb = new Storyboard();
            // From is fixed to the Opacity read now, at build time, not when the Storyboard
            // begins. If it is built at 1.0 and Opacity drops to 0.2 before Begin, the animation
            // still jumps to 1.0 and fades to 0.5.
            var da = new DoubleAnimation
            {
                To = to,
                From=fe.Opacity,
                AutoReverse = sbd.autoReverse,
                BeginTime = sbd.beginTime,
                Duration = sbd.duration,
                EasingFunction = sbd.easingFunction,
                FillBehavior = sbd.fillBehavior,
                RepeatBehavior = sbd.repeatBehavior,
                SpeedRatio = sbd.SpeedRatio
            };
            // Unlike the transform and brush builders, nothing is installed on the element first,
            // because the property always exists.
            Storyboard.SetTargetProperty(da, new PropertyPath(opacity));
            Storyboard.SetTarget(da, fe);
            sb.Children.Add(da);
            return sb;
        }
        /// <summary>
        /// Animates the value of the Width property.
        /// </summary>
        /// <param name="fe">FrameworkElement object</param>
        /// <param name="to">Target value for the Width,which the animation animates to.</param>
        /// <param name="sbd">Additional arguments of target Storyboard</param>
        /// <returns></returns>
        public static Storyboard Widthx(this FrameworkElement fe, double to, TlArgument sbd = default(TlArgument))
        {
            const string width = "FrameworkElement.Width";
            if (sbd.Equals(default(TlArgument)))
            {
                sbd = new TlArgument(500, 1, false, null, 0, CartoonType.None);
            }
            Storyboard sb = new Storyboard();
            // From captures the current Width at build time, as Opacityx does with Opacity.
            var da = new DoubleAnimation
            {
                To = to,
                From = fe.Width,
                AutoReverse = sbd.autoReverse,
                BeginTime = sbd.beginTime,
                Duration = sbd.duration,
                EasingFunction = sbd.easingFunction,
                FillBehavior = sbd.fillBehavior,
                RepeatBehavior = sbd.repeatBehavior,
                SpeedRatio = sbd.SpeedRatio
            };
            // A one-step path directly on the element, like Opacity.
            Storyboard.SetTargetProperty(da, new PropertyPath(width));
            Storyboard.SetTarget(da, fe);
            sb.Children.Add(da);
            return sb;
        }
        /// <summary>
        /// Animates the value of the Height property.
        /// </summary>
        /// <param name="fe">FrameworkElement object</param>
        /// <param name="to">Target value for the Height,which the animation animates to.</param>
        /// <param name="sbd">Additional arguments of target Storyboard</param>
        /// <returns></returns>
        public static Storyboard Heightx(this FrameworkElement fe, double to, TlArgument sbd = default(TlArgument))
        {
            const string height = "FrameworkElement.Height";
            if (sbd.Equals(default(TlArgument)))
            {
                sbd = new TlArgument(500, 1, false, null, 0, CartoonType.None);
            }
            Storyboard sb = new Storyboard();
            // From captures the current Height at build time, as Opacityx does with Opacity.
            var da = new DoubleAnimation
            {
                To = to,
                From = fe.Height,
                AutoReverse = sbd.autoReverse,
                BeginTime = sbd.beginTime,
                Duration = sbd.duration,
                EasingFunction = sbd.easingFunction,
                FillBehavior = sbd.fillBehavior,
                RepeatBehavior = sbd.repeatBehavior,
                SpeedRatio = sbd.SpeedRatio
            };
            // A one-step path directly on the element.
            Storyboard.SetTargetProperty(da, new PropertyPath(height));
            Storyboard.SetTarget(da, fe);
            sb.Children.Add(da);
            return sb;
        }
        /// <summary>
        /// Combines this Storyboard instance with another Storyboard instance.
        /// </summary>
        /// <param name="sb">Current Storyboard instance</param>
        /// <param name="other">Another target Storyboard instance</param>
        /// <returns></returns>
        public static Storyboard Combine(this Storyboard sb, Storyboard other)
        {
            // Children are copied to a list first because other.Children is cleared before they
            // are added to sb. Each timeline therefore ends up in sb only, and other is left
            // empty.
            var ict = new List<System.Windows.Media.Animation.Timeline>();
            foreach (var item in other.Children)
            {
                ict.Add(item);
            }
            // Clearing detaches the timelines from other before they are added to sb, so no
            // timeline sits in two collections at once.
            other.Children.Clear();
            foreach (var item in ict)
            {
                // The moved timelines are appended after sb's own children. Order does not affect
                // timing, since each keeps its own BeginTime and target.
                sb.Children.Add(item);
            }
            // Returning sb allows chains such as a.Combine(b).Combine(c). Calling sb.Combine(sb)
            // leaves sb with the same children, because they are collected before the clear and
            // added back afterwards.
            return sb;

        }

        /// <summary>
        /// Create Storyboard and EntityxsAction to animation combined.
        /// </summary>
        /// <param name="tla">animation argument</param>
        /// <param name="fes">group of FrameworkElement object which wanted drifting,their projection or Transform can replace with inner valueX.</param>
        /// <returns></returns>
        public static EntityxsAction Actions(TlArgument tla,params FrameworkElement[] fes)
        {
            // Null or empty input returns null rather than an EntityxsAction, so callers must
            // check the result before using it.
            if(fes==null||fes.Length==0)
            {
                return null;
            }
            // One Storyboard collects every entity of every element and becomes the Storyboard of
            // the returned action.
            var sb = new Storyboard();
            var length = fes.Length;
            // Stays null when cartoonType is None, because no branch below matches. The action is
            // then built around a null array and an empty Storyboard.
            Entityx[] txs = null;
            // Every kind except None, Transform and Projection animates a single property, so one
            // entity per element is enough, and txs[i] belongs to fes[i].
            if (tla.cartoonType != CartoonType.None&&tla.cartoonType!=CartoonType.Transform&&tla.cartoonType!=CartoonType.Projection)
            {
                txs = new Entityx[length];
                for (int i = 0; i < length; i++)
                {
                    // A new Binding is made per element because each one binds to its own entity
                    // as source.
                    Binding bind = new Binding();
                    txs[i] = new Entityx();
                    switch (tla.cartoonType)
                    {
                        // Opacity, Width and Height each bind the element's property to the
                        // entity's Valued, start Valued at 0 and point txs[i].Da at the same
                        // property on the element.
                        case CartoonType.Opacity:
                            bind.Path = new PropertyPath("Valued");
                            // Valued is set before the entity becomes the binding source, so the
                            // binding's first read already gets 0.
                            txs[i].Valued = 0;
                            bind.Source = txs[i];
                            // Image.OpacityProperty names the dependency property Image inherits,
                            // so the binding applies to any element, not only images. The Width
                            // and Height cases rely on the same inheritance.
                            fes[i].SetBinding(Image.OpacityProperty, bind);
                            // The short path Opacity resolves on the element directly, unlike the
                            // two-step paths used for brushes.
                            Storyboard.SetTargetProperty(txs[i].Da, new PropertyPath("Opacity"));
                            Storyboard.SetTarget(txs[i].Da, fes[i]);
                            break;
                        case CartoonType.Width:
                            bind.Path = new PropertyPath("Valued");
                            txs[i].Valued = 0;
                            bind.Source = txs[i];
                             fes[i].SetBinding(Image.WidthProperty, bind);
                            Storyboard.SetTargetProperty(txs[i].Da, new PropertyPath("Width"));
                            Storyboard.SetTarget(txs[i].Da, fes[i]);
                            break;
                        case CartoonType.Height:
                            bind.Path = new PropertyPath("Valued");
                            txs[i].Valued = 0;
                            bind.Source = txs[i];
                             fes[i].SetBinding(Image.HeightProperty, bind);
                            Storyboard.SetTargetProperty(txs[i].Da, new PropertyPath("Height"));
                            Storyboard.SetTarget(txs[i].Da, fes[i]);
                            break;
                        // Color kinds bind a brush property to Valuec, which starts as
                        // Colors.Transparent. They aim txs[i].Ca at that brush's
                        // SolidColorBrush.Color through the same two-step paths the brush builders
                        // use.
                        case CartoonType.Background:
                            bind.Path = new PropertyPath("Valuec");
                            txs[i].Valuec = Colors.Transparent;
                            bind.Source = txs[i];
                            // Control.BackgroundProperty is used whatever the element's type. This
                            // differs from BackgroundFillx, which picks Border.Background or
                            // Shape.Fill by type.
                            fes[i].SetBinding(Control.BackgroundProperty, bind);
                            Storyboard.SetTargetProperty(txs[i].Ca, new PropertyPath("(FrameworkElement.Background).(SolidColorBrush.Color)"));
                            Storyboard.SetTarget(txs[i].Ca, fes[i]);
                            break;
                        case CartoonType.Fill:
                            bind.Path = new PropertyPath("Valuec");
                            txs[i].Valuec = Colors.Transparent;
                            bind.Source = txs[i];
                             // Fill and Stroke bind Shape's dependency properties, and Foreground
                             // below binds Control's.
                             fes[i].SetBinding(Shape.FillProperty, bind);
                            Storyboard.SetTargetProperty(txs[i].Ca, new PropertyPath("(FrameworkElement.Fill).(SolidColorBrush.Color)"));
                            Storyboard.SetTarget(txs[i].Ca, fes[i]);
                            break;
                        case CartoonType.Stroke:
                            bind.Path = new PropertyPath("Valuec");
                            txs[i].Valuec = Colors.Transparent;
                            bind.Source = txs[i];
                             fes[i].SetBinding(Shape.StrokeProperty, bind);
                            Storyboard.SetTargetProperty(txs[i].Ca, new PropertyPath("(FrameworkElement.Stroke).(SolidColorBrush.Color)"));
                            Storyboard.SetTarget(txs[i].Ca, fes[i]);
                            break;
                        case CartoonType.Foreground:
                            bind.Path = new PropertyPath("Valuec");
                            txs[i].Valuec = Colors.Transparent;
                            bind.Source = txs[i];
                             fes[i].SetBinding(Control.ForegroundProperty, bind);
                            Storyboard.SetTargetProperty(txs[i].Ca, new PropertyPath("(FrameworkElement.Foreground).(SolidColorBrush.Color)"));
                            Storyboard.SetTarget(txs[i].Ca, fes[i]);
                            break;
                    }
                    // SetArgument runs for every element, even when cartoonType matched no case
                    // above. In that case the entity gets no binding and no target here.
                    txs[i].SetArgument(tla);
                    // The entity itself goes into the Storyboard, which sb.Children accepts only
                    // because Entityx is a Timeline type.
                    sb.Children.Add(txs[i]);
                }
            }
            else if(tla.cartoonType==CartoonType.Transform)
            {
                // These strings must match PpMapping's case labels exactly. Otherwise an entity's
                // groupIndex comes back as string.Empty.
                const string ctfx = "(FrameworkElement.RenderTransform).(CompositeTransform.TranslateX)";
                const string ctfy = "(FrameworkElement.RenderTransform).(CompositeTransform.TranslateY)";
                const string ctskx = "(FrameworkElement.RenderTransform).(CompositeTransform.SkewX)";
                const string ctsky = "(FrameworkElement.RenderTransform).(CompositeTransform.SkewY)";
                const string ctscx = "(FrameworkElement.RenderTransform).(CompositeTransform.ScaleX)";
                const string ctscy = "(FrameworkElement.RenderTransform).(CompositeTransform.ScaleY)";
                const string ctrotatin = "(FrameworkElement.RenderTransform).(CompositeTransform.Rotation)";
                const string ctcx = "(FrameworkElement.RenderTransform).(CompositeTransform.CenterX)";
                const string ctcy = "(FrameworkElement.RenderTransform).(CompositeTransform.CenterY)";
                // Nine slots per element, one per CompositeTransform property, so element i
                // occupies slots 9*i to 9*i+8.
                txs = new Entityx[9 * length];
                for (int i=0;i< length; i++)
                {
                    // idx restarts at 0 for each element and is post-incremented, so the nine
                    // calls receive 0 to 8 in the order of the paths below.
                    int idx = 0;
                    // The existing RenderTransform is replaced unconditionally, so every element
                    // starts from a fresh CompositeTransform. This also makes every path below
                    // resolve.
                    fes[i].RenderTransform = new CompositeTransform();
                    // For example, for i = 2 the ScaleX call, which gets idx 4, fills slot 22.
                    SetEntityxTransform(ref tla, fes, sb, txs, ctfx, i,idx++);
                    SetEntityxTransform(ref tla, fes, sb, txs, ctfy, i,idx++);
                    SetEntityxTransform(ref tla, fes, sb, txs, ctskx, i,idx++);
                    SetEntityxTransform(ref tla, fes, sb, txs, ctsky, i,idx++);
                    SetEntityxTransform(ref tla, fes, sb, txs, ctscx, i,idx++);
                    SetEntityxTransform(ref tla, fes, sb, txs, ctscy, i,idx++);
                    SetEntityxTransform(ref tla, fes, sb, txs, ctrotatin, i,idx++);
                    SetEntityxTransform(ref tla, fes, sb, txs, ctcx, i,idx++);
                    SetEntityxTransform(ref tla, fes, sb, txs, ctcy, i,idx++);
                }
            }
            else if(tla.cartoonType==CartoonType.Projection)
            {
                // Same path strings as in Projectionx. They must also match PpMapping's case
                // labels exactly.
                const string cx = "(FrameworkElement.Projection).(PlaneProjection.CenterOfRotationX)";
                const string cy = "(FrameworkElement.Projection).(PlaneProjection.CenterOfRotationY)";
                const string cz = "(FrameworkElement.Projection).(PlaneProjection.CenterOfRotationZ)";
                const string gx = "(FrameworkElement.Projection).(PlaneProjection.GlobalOffsetX)";
                const string gy = "(FrameworkElement.Projection).(PlaneProjection.GlobalOffsetY)";
                const string gz = "(FrameworkElement.Projection).(PlaneProjection.GlobalOffsetZ)";
                const string lx = "(FrameworkElement.Projection).(PlaneProjection.LocalOffsetX)";
                const string ly = "(FrameworkElement.Projection).(PlaneProjection.LocalOffsetY)";
                const string lz = "(FrameworkElement.Projection).(PlaneProjection.LocalOffsetZ)";
                const string rx = "(FrameworkElement.Projection).(PlaneProjection.RotationX)";
                const string ry = "(FrameworkElement.Projection).(PlaneProjection.RotationY)";
                const string rz = "(FrameworkElement.Projection).(PlaneProjection.RotationZ)";

                // Twelve slots per element, so element i owns slots 12*i to 12*i+11.
                txs = new Entityx[12 * length];
                for(int i=0;i<length;i++)
                {
                    int idx = 0;
                    // Every element gets a fresh PlaneProjection, replacing any projection it had,
                    // so all twelve paths resolve.
                    fes[i].Projection = new PlaneProjection();
                    // For example, for i = 1 the final RotationZ call, which gets idx 11, fills
                    // slot 23.
                    SetEntityxProjection(ref tla, fes, sb, txs, cx, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, cy, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, cz, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, gx, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, gy, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, gz, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, lx, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, ly, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, lz, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, rx, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, ry, i,idx++);
                    SetEntityxProjection(ref tla, fes, sb, txs, rz, i,idx++);
                }
            }
            
            // The array holds entities in element order, grouped per element for Transform and
            // Projection. The same entities are children of sb, so the action and its Storyboard
            // share them.
            return new EntityxsAction(txs) { Storyboard = sb };
        }

       /// <summary>
       /// Builds the entity for one CompositeTransform property of element i and stores it at slot
       /// i * 9 + idx, matching how Actions sized txs. tla is passed by reference but only read
       /// here.
       /// </summary>
       static void SetEntityxTransform(ref TlArgument tla,FrameworkElement[] fes,Storyboard sb,Entityx[] exs,string transformPath,int i,int idx)
        {
            int slot = i * 9+idx;
            // The element's Name is used, or p followed by the element's index when the name is
            // null or empty; for example, an unnamed third element becomes p2. All entities of one
            // element share this groupName.
            var name = string.IsNullOrEmpty(fes[i].Name) ? string.Format("p{0}", i) : fes[i].Name;
            // groupIndex holds PpMapping's key for the path, and groupIdx holds the position 0 to
            // 8 within the element.
            exs[slot] = new Entityx() { groupName = name ,groupIndex= PpMapping(transformPath),groupIdx=idx};
            // Valued starts at 0 before targeting, as in the single-property kinds.
            exs[slot].Valued = 0;
            // Da is aimed at the full two-step path on the element itself. This resolves because
            // Actions installed the CompositeTransform before calling here.
            Storyboard.SetTargetProperty(exs[slot].Da, new PropertyPath(transformPath));
            Storyboard.SetTarget(exs[slot].Da, fes[i]);
            // Timing is applied only after the target and path are set, and then the entity joins
            // the shared Storyboard.
            exs[slot].SetArgument(tla);
            sb.Children.Add(exs[slot]);
        } 
       /// <summary>
       /// Same steps as SetEntityxTransform, but with projection paths and twelve slots per
       /// element.
       /// </summary>
       static void SetEntityxProjection(ref TlArgument tla, FrameworkElement[] fes, Storyboard sb, Entityx[] exs, string projectionPath, int i,int idx)
        {
            // For example, i = 3 and idx 5 give slot 41.
            int slot = i * 12+idx;
            // Same naming rule as for transforms, so an element's transform and projection
            // entities would share a groupName.
            var name = string.IsNullOrEmpty(fes[i].Name) ? string.Format("p{0}", i) : fes[i].Name;
            exs[slot] = new Entityx() { groupName =name,groupIndex= PpMapping(projectionPath), groupIdx = idx };
            exs[slot].Valued = 0;
            Storyboard.SetTargetProperty(exs[slot].Da, new PropertyPath(projectionPath));
            Storyboard.SetTarget(exs[slot].Da, fes[i]);
            exs[slot].SetArgument(tla);
            sb.Children.Add(exs[slot]);
        }
        /// <summary>
        /// Turns a full property path into the short key stored in groupIndex. A string switch
        /// compares exactly and case-sensitively, so only these eighteen CompositeTransform and
        /// PlaneProjection paths match.
        /// </summary>
        static string PpMapping(string path)
        {
            // string.Empty is what any unlisted path returns, such as a TranslateTransform path.
            string key=string.Empty;
            switch (path)
            {
                case "(FrameworkElement.RenderTransform).(CompositeTransform.TranslateX)":
                    key = "ctx";
                    break;
                case "(FrameworkElement.RenderTransform).(CompositeTransform.TranslateY)":
                     key = "cty";
                    break;
                case "(FrameworkElement.RenderTransform).(CompositeTransform.SkewX)":
                    key = "ctskx";
                    break;
                case "(FrameworkElement.RenderTransform).(CompositeTransform.SkewY)":
                   key = "ctsky";
                    break;
                case "(FrameworkElement.RenderTransform).(CompositeTransform.ScaleX)":
                    key = "ctscx";
                    break;
                case "(FrameworkElement.RenderTransform).(CompositeTransform.ScaleY)":
                    key = "ctscy";
                    break;
                case "(FrameworkElement.RenderTransform).(CompositeTransform.Rotation)":
                     key = "ctr";
                    break;
                case "(FrameworkElement.RenderTransform).(CompositeTransform.CenterX)":
                    key = "ctcx";
                    break;
                case "(FrameworkElement.RenderTransform).(CompositeTransform.CenterY)":
                     key = "ctcy";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.CenterOfRotationX)":
                     key = "ppcrx";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.CenterOfRotationY)":
                     key = "ppcry";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.CenterOfRotationZ)":
                    key = "ppcrz";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.GlobalOffsetX)":
                     key = "ppgx";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.GlobalOffsetY)":
                     key = "ppgy";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.GlobalOffsetZ)":
                     key = "ppgz";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.LocalOffsetX)":
                    key = "pplx";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.LocalOffsetY)":
                     key = "pply";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.LocalOffsetZ)":
                     key = "pplz";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.RotationX)":
                     key = "pprx";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.RotationY)":
                    key = "ppry";
                    break;
                case "(FrameworkElement.Projection).(PlaneProjection.RotationZ)":
                     key = "pprz";
                    break;
            }
            // One key per path, each distinct, so groupIndex identifies the property within an
            // element's group.
            return key;
        }
    }
}

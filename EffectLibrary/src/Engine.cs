/*
 * Builds WPF animation storyboards, plane projections, effects and transforms, and produces
 * timer-driven chart data and sample data sets. Most callers use one lazily created shared Engine
 * through pEngine. The animation builders take tuples of property path, start and end or a delta,
 * duration and delay in milliseconds, easing and target. They choose a Double, Color or Point
 * animation from the runtime type of the values. The Local variants empty, refill and return the
 * one storyboard the engine keeps, while the others build a new storyboard on each call. Start,
 * Stop and both chart methods share one DispatcherTimer, whose ticks rewrite the X and Y of the
 * items in fChartSource in place; GetStaticData fills pDynamicDatas and returns how many values
 * each generated item holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.IO;

namespace EffectLibrary
{
    /// <summary>
    /// 静态属性：取得利用引擎实例属性
    /// GetAnimationLocal():取得局部动画属性
    /// GetAnimation():取得动画属性
    /// GetAnimateParam():取得动画参数属性
    /// GetProjection():取得投影属性
    /// GetProjectionLocal():取得局部投影属性
    /// Start():开始动画引擎
    /// Stop():关闭动画引擎
    /// GetChartData():取得图表数据
    /// RunChartData():执行图表数据
    /// GetChartDataItemsSource():取得图表数据源
    /// GetStaticData():取得静态数据
    /// GetBlurEffect():取得模糊特效
    /// GetDropShadowEffect():取得阴影效果
    /// GetTranslateTransformLocal():获得局部平移变换
    /// GetScaleTransformLocal():取得局部缩放变换
    /// GetRotateTransformLocal():取得局部旋转变换
    /// GetSkewTransformLocal():取得局部歪斜变换
    /// GetMatrixTransformLocal():取得局部矩阵变换
    /// GetMatrixTransform():取得矩阵变换值
    /// </summary>
    public class Engine
    {
        /// <summary>
        /// Backing field for pEngine; it stays null until the first read of pEngine.
        /// </summary>
        private static Engine fEngine;
        /// <summary>
        /// The first read constructs an Engine and later reads return that same object, so its
        /// storyboard, timer, chart source and last effect are common to every caller that goes
        /// through pEngine. The constructor is public, so separate Engine objects with their own
        /// state can also be made.
        /// </summary>
        public static Engine pEngine//动画引擎实例属性
        {
            get { if (null == fEngine) { fEngine = new Engine(); } return fEngine; }
        }

        /// <summary>
        /// The one storyboard reused by every GetAnimationLocal overload. Each such call stops it,
        /// empties it and refills it, so a storyboard returned by an earlier Local call is this
        /// same object and changes under whoever still holds it. GetAnimation gives a storyboard
        /// that no later call refills.
        /// </summary>
        private Storyboard fStoryboard;//故事面板
        private Projection fProjection;//平面投影
        /// <summary>
        /// Public and shared: RunChartData and GetChartDataItemsSource replace its collection, and
        /// the Binding from GetChartDataItemsSource points at this object, so a later call swaps
        /// the data seen by every target bound through it.
        /// </summary>
        public ChartSource fChartSource = new ChartSource();
        /// <summary>
        /// Created by the first Start and kept for the life of the engine; Stop pauses it but never
        /// sets it back to null.
        /// </summary>
        private DispatcherTimer fDispatcherTimer;//调度指令
        /// <summary>
        /// The chart-moving handler last attached to fDispatcherTimer, held so that the next chart
        /// call can detach it before attaching its own.
        /// </summary>
        private EventHandler fChartTick;//图表推送
        /// <summary>
        /// Size of fRandoms; mGetRan indexes with values below it, so a fixed index of 3 or more is
        /// out of range.
        /// </summary>
        private const Byte rcount = 3;
        /// <summary>
        /// Instances 0 and 1 are asked for by index in GetChartData and GetStaticData, and mGetRan
        /// can also hand out any of the three at random.
        /// </summary>
        private Random[] fRandoms;
        /// <summary>
        /// Last effect built by GetBlurEffect or GetDropShadowEffect; each of those calls
        /// overwrites it.
        /// </summary>
        private Effect fEffect;
        /// <summary>
        /// Last transform built by the Local transform getters or by GetCompositeTransform; the
        /// getters without Local in their names leave it as it is.
        /// </summary>
        private Transform fRenderTransform;

        public Engine()
        {
            // The engine makes its own MatrixHelp here, and the public setter of pD3 lets a caller
            // put another one in its place.
            this.pD3 = new MatrixHelp();
            this.fStoryboard = new Storyboard();
            this.fRandoms = new Random[rcount];
            // Every slot gets an instance, so mGetRan never hands back an empty slot.
            for (Byte i = 0; i < rcount; i++)
            {
                this.fRandoms[i] = new Random();
            }

            // The three lists start empty, and their element types match the three GetAnimateParam
            // results. Big matches the overloads with a target in each tuple, Middle the from/to
            // overloads that take one target, and Small the By overloads that take one target. A
            // list's ToArray can be passed straight to the params argument, since object and
            // dynamic type arguments name the same tuple type.
            this.pAnimateParamBig = new List<Tuple<string, object, object, double, double, EasingFunctionBase, FrameworkElement>>();
            this.pAnimateParamMiddle = new List<Tuple<string, object, object, double, double, EasingFunctionBase>>();
            this.pAnimateParamSmall = new List<Tuple<string, object, double, double, EasingFunctionBase>>();
        }

        public MatrixHelp pD3
        {
            get;
            set;
        }

        /// <summary>
        /// 提供默认差值器的起点值、终点值、时间属性
        /// </summary>
        /// <param name="data">(名称，起点，终点，持续时间，延时,目标)</param>
        /// <returns></returns>
        public Storyboard GetAnimationLocal(params Tuple<String, dynamic, dynamic, Double, Double, EasingFunctionBase, FrameworkElement>[] data)
        {
            // Halts a run still in progress before its animations are taken out and replaced.
            this.fStoryboard.Stop();//清空动画记录
            this.fStoryboard.Children.Clear();//清空动画图线
            this.fStoryboard.RepeatBehavior = new RepeatBehavior(1);
            foreach (var i in data)
            {
                // The animation class comes from the runtime types of the boxed start and end, and
                // both must pass the same test. ("Opacity", 0.0, 1.0, ...) gives a
                // DoubleAnimation, but ("Opacity", 0, 1.0, ...) boxes an Int32 start, fails all
                // three tests and makes the whole call return null.
                if (i.Item2 is Double && i.Item3 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.From = i.Item2;
                    tmda.To = i.Item3;
                    // Item4 is the length and Item5 the start delay, both in milliseconds: 500 and
                    // 200 move the property from From to To between 0.2 s and 0.7 s after the
                    // storyboard begins.
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    // A null easing leaves the interpolation linear.
                    tmda.EasingFunction = i.Item6;
                    // Each entry carries its own target in Item7, so one storyboard can drive
                    // several elements. Item1 is parsed as a property path on that target, such as
                    // "Opacity" or "(UIElement.RenderTransform).(TranslateTransform.X)".
                    Storyboard.SetTarget(tmda, i.Item7);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color && i.Item3 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.From = i.Item2;
                    tmca.To = i.Item3;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmca.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmca, i.Item7);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point && i.Item3 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.From = i.Item2;
                    tmpa.To = i.Item3;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmpa.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmpa, i.Item7);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmpa);
                }
                else
                {
                    // An unsupported pair ends the loop at once: the shared storyboard keeps the
                    // animations added for earlier entries, and the caller gets null instead of
                    // it.
                    return null;
                }
            }
            // The object returned is fStoryboard itself. The caller begins it, and the next Local
            // call empties it again.
            return this.fStoryboard;
        }

        /// <summary>
        /// 提供默认差值器的增幅值、时间属性
        /// </summary>
        /// <param name="data">(作用属性，增幅，持续时间，延时)</param>
        /// <returns></returns>
        public Storyboard GetAnimationLocal(params Tuple<String, dynamic, Double, Double, EasingFunctionBase, FrameworkElement>[] data)
        {
            this.fStoryboard.Stop();
            this.fStoryboard.Children.Clear();
            this.fStoryboard.RepeatBehavior = new RepeatBehavior(1);
            foreach (var i in data)
            {
                // Only Item2 is tested here. The single Double, Color or Point is added to the
                // property's value when the animation starts, so a By of 100 on "(Canvas.Left)"
                // from 20 ends at 120.
                if (i.Item2 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.By = i.Item2;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmda.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmda, i.Item6);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.By = i.Item2;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmca.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmca, i.Item6);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.By = i.Item2;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmpa.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmpa, i.Item6);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmpa);
                }
                else
                {
                    // As in the from/to form, entries before the unsupported one stay in the
                    // shared storyboard while null comes back.
                    return null;
                }
            }
            return this.fStoryboard;
        }

        /// <summary>
        /// 提供默认差值器的开始值、结束值、持续时间属性
        /// </summary>
        /// <param name="data">(名称，开始值，结束值，持续时间，延时,目标)</param>
        /// <returns></returns>
        public Storyboard GetAnimation(params Tuple<String, dynamic, dynamic, Double, Double, EasingFunctionBase, FrameworkElement>[] data)
        {
            // A fresh storyboard on every call, so the results of earlier GetAnimation calls keep
            // their own children and can run side by side. No repeat count is set, which leaves
            // the Timeline default of one pass.
            Storyboard tmsb = new Storyboard();
            foreach (var i in data)
            {
                if (i.Item2 is Double && i.Item3 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.From = i.Item2;
                    tmda.To = i.Item3;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmda.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmda, i.Item7);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color && i.Item3 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.From = i.Item2;
                    tmca.To = i.Item3;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmca.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmca, i.Item7);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point && i.Item3 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.From = i.Item2;
                    tmpa.To = i.Item3;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmpa.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmpa, i.Item7);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmpa);
                }
                else
                {
                    // Returning null drops this local storyboard together with the animations
                    // already built for earlier entries.
                    return null;
                }
            }
            return tmsb;
        }

        /// <summary>
        /// 提供默认差值器的增幅值、持续时间属性
        /// </summary>
        /// <param name="data">(作用属性，增幅，持续时间，延时,差值器)</param>
        /// <returns></returns>
        public Storyboard GetAnimation(params Tuple<String, dynamic, Double, Double, EasingFunctionBase, FrameworkElement>[] data)
        {
            // Same type tests on the delta alone as the Local By form, but the result has nothing
            // to do with fStoryboard.
            Storyboard tmsb = new Storyboard();
            foreach (var i in data)
            {
                if (i.Item2 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.By = i.Item2;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmda.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmda, i.Item6);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.By = i.Item2;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmca.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmca, i.Item6);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.By = i.Item2;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmpa.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmpa, i.Item6);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmpa);
                }
                else
                {
                    return null;
                }
            }
            return tmsb;
        }

        /// <summary>
        /// 提供默认差值器的起点值、终点值、时间属性
        /// </summary>
        /// <param name="target">作用对象</param>
        /// <param name="data">(名称，起点，终点，持续时间，延时)</param>
        /// <returns></returns>
        public Storyboard GetAnimationLocal(FrameworkElement target, params Tuple<String, dynamic, dynamic, Double, Double, EasingFunctionBase>[] data)
        {
            // Matches the per-entry-target form, except that every animation gets the one target
            // passed in, so the tuples carry no element.
            this.fStoryboard.Stop();
            this.fStoryboard.Children.Clear();
            this.fStoryboard.RepeatBehavior = new RepeatBehavior(1);
            foreach (var i in data)
            {
                if (i.Item2 is Double && i.Item3 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.From = i.Item2;
                    tmda.To = i.Item3;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmda.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmda, target);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color && i.Item3 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.From = i.Item2;
                    tmca.To = i.Item3;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmca.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmca, target);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point && i.Item3 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.From = i.Item2;
                    tmpa.To = i.Item3;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmpa.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmpa, target);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmpa);
                }
                else
                {
                    // Entries already added for this target remain in fStoryboard when null is
                    // returned.
                    return null;
                }
            }
            return this.fStoryboard;
        }
        /// <summary>
        /// 提供默认差值器的增幅值、时间属性
        /// </summary>
        /// <param name="target">作用对象</param>
        /// <param name="data">(作用属性,增幅,持续时间,延时)</param>
        /// <returns></returns>
        public Storyboard GetAnimationLocal(FrameworkElement target, params Tuple<String, dynamic, Double, Double, EasingFunctionBase>[] data)
        {
            // Delta version for a single target: each Double, Color or Point amount is added to
            // that element's current property value.
            this.fStoryboard.Stop();
            this.fStoryboard.Children.Clear();
            this.fStoryboard.RepeatBehavior = new RepeatBehavior(1);
            foreach (var i in data)
            {
                if (i.Item2 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.By = i.Item2;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmda.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmda, target);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.By = i.Item2;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmca.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmca, target);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.By = i.Item2;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmpa.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmpa, target);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmpa);
                }
                else
                {
                    return null;
                }
            }
            return this.fStoryboard;
        }

        /// <summary>
        /// 提供默认差值器的起点值、终点值、时间属性
        /// </summary>
        /// <param name="data">(名称，起点，终点，持续时间，延时)</param>
        /// <returns></returns>
        public Storyboard GetAnimation(FrameworkElement target, params Tuple<String, dynamic, dynamic, Double, Double, EasingFunctionBase>[] data)
        {
            // New storyboard for each call, with every entry aimed at the same target.
            Storyboard tmsb = new Storyboard();
            foreach (var i in data)
            {
                if (i.Item2 is Double && i.Item3 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.From = i.Item2;
                    tmda.To = i.Item3;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmda.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmda, target);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color && i.Item3 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.From = i.Item2;
                    tmca.To = i.Item3;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmca.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmca, target);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point && i.Item3 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.From = i.Item2;
                    tmpa.To = i.Item3;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmpa.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmpa, target);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmpa);
                }
                else
                {
                    return null;
                }
            }
            return tmsb;
        }

        /// <summary>
        /// 提供默认差值器的增幅值、持续时间属性
        /// </summary>
        /// <param name="target">作用对象</param>
        /// <param name="data">(作用属性，增幅，持续时间，延时)</param>
        /// <returns></returns>
        public Storyboard GetAnimation(FrameworkElement target, params Tuple<String, dynamic, Double, Double, EasingFunctionBase>[] data)
        {
            // New storyboard, single target, deltas only; the repeat count stays at the default
            // single pass.
            Storyboard tmsb = new Storyboard();
            foreach (var i in data)
            {
                if (i.Item2 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.By = i.Item2;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmda.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmda, target);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.By = i.Item2;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmca.EasingFunction = i.Item5; 
                    Storyboard.SetTarget(tmca, target);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.By = i.Item2;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmpa.EasingFunction = i.Item5; 
                    Storyboard.SetTarget(tmpa, target);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmpa);
                }
                else
                {
                    return null;
                }
            }
            return tmsb;
        }

        /// <summary>
        /// 提供默认差值器的起点值、终点值、时间属性
        /// </summary>
        /// <param name="target">作用对象</param>
        /// <param name="iterate">重复次数</param>
        /// <param name="data">(名称，起点，终点，持续时间，延时)</param>
        /// <returns></returns>
        public Storyboard GetAnimationLocal(FrameworkElement target, Double iterate, params Tuple<String, dynamic, dynamic, Double, Double, EasingFunctionBase>[] data)
        {
            this.fStoryboard.Stop();
            this.fStoryboard.Children.Clear();
            // Local calls that take no iterate set the count back to 1. A count of 2.5 plays two
            // and a half passes.
            this.fStoryboard.RepeatBehavior = new RepeatBehavior(iterate);
            // The repeat covers the whole storyboard. With iterate 2 and entries ending at 700 ms,
            // the set plays once more from 0 ms, delays included, for 1.4 s in total.
            foreach (var i in data)
            {
                if (i.Item2 is Double && i.Item3 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.From = i.Item2;
                    tmda.To = i.Item3;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmda.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmda, target);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color && i.Item3 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.From = i.Item2;
                    tmca.To = i.Item3;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmca.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmca, target);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point && i.Item3 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.From = i.Item2;
                    tmpa.To = i.Item3;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmpa.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmpa, target);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmpa);
                }
                else
                {
                    return null;
                }
            }
            return this.fStoryboard;
        }
        /// <summary>
        /// 提供默认差值器的增幅值、时间属性
        /// </summary>
        /// <param name="target">作用对象</param>
        /// <param name="iterate">重复次数</param>
        /// <param name="data">(作用属性,增幅,持续时间,延时)</param>
        /// <returns></returns>
        public Storyboard GetAnimationLocal(FrameworkElement target, Double iterate, params Tuple<String, dynamic, Double, Double, EasingFunctionBase>[] data)
        {
            this.fStoryboard.Stop();
            this.fStoryboard.Children.Clear();
            // RepeatBehavior rejects a negative, NaN or infinite count with an exception, and by
            // then the lines above have already stopped and emptied the shared storyboard.
            this.fStoryboard.RepeatBehavior = new RepeatBehavior(iterate);
            foreach (var i in data)
            {
                if (i.Item2 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.By = i.Item2;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmda.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmda, target);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.By = i.Item2;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmca.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmca, target);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.By = i.Item2;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmpa.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmpa, target);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    this.fStoryboard.Children.Add(tmpa);
                }
                else
                {
                    return null;
                }
            }
            return this.fStoryboard;
        }

        /// <summary>
        /// 提供默认差值器的起点值、终点值、时间属性
        /// </summary>
        /// <param name="target">作用对象</param>
        /// <param name="iterate">重复次数</param>
        /// <param name="data">(名称，起点，终点，持续时间，延时)</param>
        /// <returns></returns>
        public Storyboard GetAnimation(FrameworkElement target, Double iterate, params Tuple<String, dynamic, dynamic, Double, Double, EasingFunctionBase>[] data)
        {
            Storyboard tmsb = new Storyboard();
            // Set before any child is added, so it holds even when the loop later returns null.
            // iterate 3 with children ending at 1000 ms runs for 3 s.
            tmsb.RepeatBehavior = new RepeatBehavior(iterate);
            foreach (var i in data)
            {
                if (i.Item2 is Double && i.Item3 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.From = i.Item2;
                    tmda.To = i.Item3;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmda.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmda, target);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color && i.Item3 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.From = i.Item2;
                    tmca.To = i.Item3;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmca.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmca, target);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point && i.Item3 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.From = i.Item2;
                    tmpa.To = i.Item3;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item4));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item5); 
                    tmpa.EasingFunction = i.Item6;
                    Storyboard.SetTarget(tmpa, target);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmpa);
                }
                else
                {
                    return null;
                }
            }
            return tmsb;
        }

        /// <summary>
        /// 提供默认差值器的增幅值、持续时间属性
        /// </summary>
        /// <param name="target">作用对象</param>
        /// <param name="iterate">重复次数</param>
        /// <param name="data">(作用属性，增幅，持续时间，延时)</param>
        /// <returns></returns>
        public Storyboard GetAnimation(FrameworkElement target, Double iterate, params Tuple<String, dynamic, Double, Double, EasingFunctionBase>[] data)
        {
            Storyboard tmsb = new Storyboard();
            // Repeat count and single target as in the from/to version above, with each entry
            // holding one delta value.
            tmsb.RepeatBehavior = new RepeatBehavior(iterate);
            foreach (var i in data)
            {
                if (i.Item2 is Double)
                {
                    DoubleAnimation tmda = new DoubleAnimation();
                    tmda.By = i.Item2;
                    tmda.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmda.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmda.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmda, target);
                    Storyboard.SetTargetProperty(tmda, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmda);
                }
                else if (i.Item2 is System.Windows.Media.Color)
                {
                    ColorAnimation tmca = new ColorAnimation();
                    tmca.By = i.Item2;
                    tmca.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmca.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmca.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmca, target);
                    Storyboard.SetTargetProperty(tmca, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmca);
                }
                else if (i.Item2 is System.Windows.Point)
                {
                    PointAnimation tmpa = new PointAnimation();
                    tmpa.By = i.Item2;
                    tmpa.Duration = new Duration(TimeSpan.FromMilliseconds(i.Item3));
                    tmpa.BeginTime = TimeSpan.FromMilliseconds(i.Item4); 
                    tmpa.EasingFunction = i.Item5;
                    Storyboard.SetTarget(tmpa, target);
                    Storyboard.SetTargetProperty(tmpa, new System.Windows.PropertyPath(i.Item1));
                    tmsb.Children.Add(tmpa);
                }
                else
                {
                    return null;
                }
            }
            return tmsb;
        }

        /// <summary>
        /// 提供默认差值器的起点值、终点值、时间属性
        /// </summary>
        /// <param name="start">起点值</param>
        /// <param name="end">终点值</param>
        /// <param name="duration">持续时间</param>
        /// <returns></returns>
        public Tuple<String, Object, Object, Double, Double, EasingFunctionBase, FrameworkElement> GetAnimateParam(
            FrameworkElement target,
            String fe, 
            dynamic start, 
            dynamic end, 
            Double duration, 
            Double begintime = 0, 
            EasingFunctionBase efb = null)
        {
            // The tuple follows the order the overloads with per-entry targets expect: name,
            // start, end, duration, delay, easing, target. The type arguments are given, since the
            // dynamic values would otherwise make a tuple of their own types, which doesn't convert.
            return Tuple.Create<String, Object, Object, Double, Double, EasingFunctionBase, FrameworkElement>(fe, start, end, duration, begintime, efb, target);
        }

        /// <summary>
        /// 提供默认差值器的起点值、终点值、时间属性
        /// </summary>
        /// <param name="start">起点值</param>
        /// <param name="end">终点值</param>
        /// <param name="duration">持续时间</param>
        /// <returns></returns>
        public Tuple<String, Object, Object, Double, Double, EasingFunctionBase> GetAnimateParam(
            String fe,
            dynamic start,
            dynamic end,
            Double duration,
            Double begintime = 0,
            EasingFunctionBase efb = null)
        {
            // Same shape without the target, matching the overloads that take one target for every
            // entry; begintime defaults to 0 ms and efb to null, which gives linear motion.
            return Tuple.Create<String, Object, Object, Double, Double, EasingFunctionBase>(fe, start, end, duration, begintime, efb);
        }

        /// <summary>
        /// 提供默认差值器的增幅值、持续时间、起动时间属性
        /// </summary>
        /// <param name="by">增幅值</param>
        /// <param name="duration">持续时间</param>
        /// <param name="bgtime">起动时间</param>
        /// <param name="efb">默认差值器</param>
        /// <returns></returns>
        public Tuple<String, Object, Double, Double,EasingFunctionBase> GetAnimateParam(
            String fe,
            dynamic by,
            Double duration,
            Double bgtime,
            EasingFunctionBase efb = null)
        {
            // Delta shape for the By overloads that take a target: name, amount, duration in ms,
            // delay in ms, easing. Unlike the from/to forms, bgtime has no default here.
            return Tuple.Create<String, Object, Double, Double, EasingFunctionBase>(fe, by, duration, bgtime,efb);
        }

        /// <summary>
        /// 获得投影属性
        /// </summary>
        /// <param name="crx">转动的X轴坐标</param>
        /// <param name="cry">转动的Y轴坐标</param>
        /// <param name="crz">转动的Z轴坐标</param>
        /// <param name="rx">沿X轴旋转的角度</param>
        /// <param name="ry">沿Y轴旋转的角度</param>
        /// <param name="rz">沿Z轴旋转的角度</param>
        /// <param name="lox">局部X偏移值</param>
        /// <param name="loy">局部Y偏移值</param>
        /// <param name="loz">局部Z偏移值</param>
        /// <param name="gox">绝对X偏移值</param>
        /// <param name="goy">绝对Y偏移值</param>
        /// <param name="goz">绝对Z偏移值</param>
        /// <returns></returns>
        public PlaneProjection GetProjection(Double crx = 0.5, Double cry = 0.5, Double crz = 0.0,
            Double rx = 0, Double ry = 0, Double rz = 0, Double lox = 0, Double loy = 0, Double loz = 0,
            Double gox = 0, Double goy = 0, Double goz = 0)
        {
            // A new PlaneProjection is built from the arguments and nothing is kept. With all
            // defaults the centre of rotation is (0.5, 0.5, 0), with no rotation and no offset.
            return new PlaneProjection()
            {
                CenterOfRotationX = crx,
                CenterOfRotationY = cry,
                CenterOfRotationZ = crz,
                GlobalOffsetX = gox,
                GlobalOffsetY = goy,
                GlobalOffsetZ = goz,
                LocalOffsetX = lox,
                LocalOffsetY = loy,
                LocalOffsetZ = loz,
                RotationX = rx,
                RotationY = ry,
                RotationZ = rz
            };
        }

        /// <summary>
        /// 获得局部投影属性
        /// </summary>
        /// <param name="crx">转动的X轴坐标</param>
        /// <param name="cry">转动的Y轴坐标</param>
        /// <param name="crz">转动的Z轴坐标</param>
        /// <param name="rx">沿X轴旋转的角度</param>
        /// <param name="ry">沿Y轴旋转的角度</param>
        /// <param name="rz">沿Z轴旋转的角度</param>
        /// <param name="lox">局部X偏移值</param>
        /// <param name="loy">局部Y偏移值</param>
        /// <param name="loz">局部Z偏移值</param>
        /// <param name="gox">绝对X偏移值</param>
        /// <param name="goy">绝对Y偏移值</param>
        /// <param name="goz">绝对Z偏移值</param>
        /// <returns></returns>
        public PlaneProjection GetProjectionLocal(Double crx = 0.5, Double cry = 0.5, Double crz = 0.0,
          Double rx = 0, Double ry = 0, Double rz = 0, Double lox = 0, Double loy = 0, Double loz = 0,
          Double gox = 0, Double goy = 0, Double goz = 0)
        {
            PlaneProjection tmp = new PlaneProjection()
            {
                CenterOfRotationX = crx,
                CenterOfRotationY = cry,
                CenterOfRotationZ = crz,
                GlobalOffsetX = gox,
                GlobalOffsetY = goy,
                GlobalOffsetZ = goz,
                LocalOffsetX = lox,
                LocalOffsetY = loy,
                LocalOffsetZ = loz,
                RotationX = rx,
                RotationY = ry,
                RotationZ = rz
            };
            // The only difference from GetProjection: the projection is also kept in fProjection,
            // replacing the last one, and the caller still gets the object itself.
            this.fProjection = tmp;
            return tmp;
        }

        /// <summary>
        /// Holds whatever the last matching GetStaticData call produced. Its runtime type depends
        /// on the data kind, so readers cast it using the count that call returned. It stays as it
        /// was when GetStaticData matches no case.
        /// </summary>
        public Object pDynamicDatas { get; set; }

        public void Start(Double milliseconds, EventHandler tick)
        {
            // Each call sets the shared interval and adds tick to the handlers. Passing the same
            // handler twice makes it run twice per tick, and the new interval also governs every
            // handler attached earlier.
            if (null == this.fDispatcherTimer)
            {
                this.fDispatcherTimer = new DispatcherTimer();
                this.fDispatcherTimer.Interval = TimeSpan.FromMilliseconds(milliseconds);
                this.fDispatcherTimer.Tick += tick;
            }
            else
            {
                this.fDispatcherTimer.Interval = TimeSpan.FromMilliseconds(milliseconds);
                this.fDispatcherTimer.Tick += tick;
            }
            // A DispatcherTimer raises Tick on the dispatcher of the thread that created it, so
            // the first Start has to happen on the UI thread for handlers that touch elements.
            this.fDispatcherTimer.Start();
        }
        public void Stop()
        {
            // Does nothing before the first Start. Afterwards it pauses the shared timer, and a
            // later Start resumes it with whatever interval that call passes.
            if (null != this.fDispatcherTimer)
            {
                this.fDispatcherTimer.Stop();
            }
        }
        public List<Tuple<String, Object, Object, Double, Double, EasingFunctionBase, FrameworkElement>> pAnimateParamBig { get; set; }
        public List<Tuple<String, Object, Object, Double, Double, EasingFunctionBase>> pAnimateParamMiddle { get; set; }
        public List<Tuple<String, Object, Double, Double, EasingFunctionBase>> pAnimateParamSmall { get; set; }

        /// <summary>
        /// Returns a separate timer with its interval and handler set but not started. The engine
        /// keeps no reference to it, so starting and stopping it is left to the caller.
        /// </summary>
        public DispatcherTimer BuildTimer(Double milliseconds, EventHandler tick)
        {
            DispatcherTimer tmp = new DispatcherTimer();
            tmp.Interval = TimeSpan.FromMilliseconds(milliseconds);
            tmp.Tick += tick;
            return tmp;
        }
        public void DelayPerformance(Double milliseconds, Action<Object> task, dynamic taskparameter = null)
        {
            // Each call gets its own one-shot timer: the first tick runs task with taskparameter
            // and then stops that same timer, reached through the handler's sender.
            // DelayPerformance(1000, p => ..., 5) runs the task once, with 5, about a second
            // later.
            DispatcherTimer tmp = new DispatcherTimer();
            tmp.Interval = TimeSpan.FromMilliseconds(milliseconds);
            tmp.Tick += (o, k) =>
                {
                    DispatcherTimer tmpt = o as DispatcherTimer;
                    task.Invoke(taskparameter);
                    tmpt.Stop();
                };
            tmp.Start();
        }
        /// <summary>
        /// 内部使用三个随机数字
        /// </summary>
        /// <param name="isFixed">是否固定使用</param>
        /// <param name="i">固定使用的实例</param>
        /// <returns></returns>
        private Random mGetRan(Boolean isFixed = false, Byte i = 0)
        {
            // Without isFixed, a throwaway Random picks index 0, 1 or 2, since Next's upper bound
            // is exclusive, and i is ignored. With isFixed, i selects the instance directly.
            if (isFixed == false)
            {
                return this.fRandoms[new Random().Next(0, rcount)];
            }
            else
            {
                return this.fRandoms[i];
            }

        }

        /// <summary>
        /// 获取图表数据
        /// </summary>
        /// <param name="func">自定义求值表达式</param>
        /// <param name="isRandom">是否是随机数值</param>
        /// <param name="num">数据的数量，最小10个</param>
        /// <param name="rang">数据的范围，最小100</param>
        /// <returns></returns>
        public ChartDataItem[] GetChartData(Func<Double, Double> func, Boolean isRandom = true,
            Int32 num = 100, Int32 rang = 1000)
        {
            // Small inputs are raised, not rejected: num 3 and rang 50 yield 10 points over the
            // span from -100 to 100.
            if (num < 10) num = 10;
            if (rang < 100) rang = 100;
            var datas = new ChartDataItem[num];
            Double tmpx, tmpy;
            tmpx = tmpy = 0;
            if (isRandom)
            {
                for (Int32 i = 0; i < num; i++)
                {
                    // Instance 0 gives a whole number in [-rang, rang) and instance 1 a fraction
                    // in [0, 1), so each x lies in [-rang, rang). The points come out unsorted.
                    tmpx = this.mGetRan(true, 0).Next(-rang, rang);
                    tmpx = tmpx + this.mGetRan(true, 1).NextDouble();
                    // func is called for every point in both branches, so a null func throws
                    // NullReferenceException on the first point.
                    tmpy = func(tmpx);
                    datas[i] = new ChartDataItem()
                    {
                        pX = tmpx,
                        pY = tmpy
                    };
                }
            }
            else
            {
                // Even spacing with cell = 2 * rang / num: num 100 and rang 1000 give a cell of 20
                // and x values -1000, -980, ..., 980, so the last point stops one cell short of
                // rang.
                double cell = (double)(rang - (-rang)) / num;
                for (int i = 0; i < num; i++)
                {
                    tmpx = (-rang) + (i * cell);
                    tmpy = func(tmpx);
                    datas[i] = new ChartDataItem()
                    {
                        pX = tmpx,
                        pY = tmpy
                    };
                }
            }
            return datas;
        }

        /// <summary>
        /// 推送数据
        /// </summary>
        /// <param name="func">推送数据的原方程</param>
        /// <param name="step">推送的稳步</param>
        /// <param name="stepr">允许进度的最大最小范围</param>
        /// <param name="num">推送的数量</param>
        /// <param name="rang">推送的范围</param>
        /// <param name="ms">间隔的毫秒</param>
        public void RunChartData(Func<Double, Double> func, Double step = 1,
            Double stepr = 1, Int32 num = 100, Int32 rang = 1000, Double ms = 800)
        {
            // Same lower limits as GetChartData: at least 10 points over at least -100 to 100.
            if (num < 10) num = 10;
            if (rang < 100) rang = 100;
            // A new collection of num zeroed items replaces the old one and raises PropertyChanged
            // on fChartSource. The items get real values only from the first tick, one interval
            // after Start.
            this.fChartSource.pChartDataItems = new ObservableCollection<ChartDataItem>();
            for (int i = 0; i < num; i++)
            {
                this.fChartSource.pChartDataItems.Add(new ChartDataItem());
            }
            // cell, key and vv are captured by the handler below, so each run keeps its own sweep
            // state: key is the direction of travel and vv the current shift measured in cells.
            double cell = (double)(rang - (-rang)) / num;
            double key = 1;
            double vv = step;
            // Stopping and then starting restarts the timer's count, so the first tick after this
            // call comes a full ms later.
            this.Stop();
            // This handler goes onto the engine's single timer in place of the one from an earlier
            // RunChartData or GetChartDataItemsSource call. Stop never removes handlers, so those
            // from earlier Start calls still run on every tick next to this one.
            if (null != this.fChartTick) this.fDispatcherTimer.Tick -= this.fChartTick;
            this.Start(ms, this.fChartTick = (s, e) =>
            {
                // The direction flips only once vv has gone past the limit. With step 1 and stepr
                // 1, vv starts at 1 and successive ticks give 2, 1, 0, -1, -2, -1, 0, 1, 2, so it
                // ranges from -2 to 2.
                if (vv > stepr) key = -1;
                else if (vv < -stepr) key = 1;
                vv += key * step;
                for (int i = 0; i < num; i++)
                {
                    // Every point shifts by vv * cell. With rang 1000, num 100 (cell 20) and vv 2,
                    // point 0 sits at -1000 + 2 * 20 = -960 and point 99 at 1020, so x can go past
                    // rang. Only properties of existing items change, and their change events are
                    // what let bound views redraw.
                    this.fChartSource.pChartDataItems[i].pX = -rang + ((i + vv) * cell);
                    this.fChartSource.pChartDataItems[i].pY = func(this.fChartSource.pChartDataItems[i].pX);
                }
            });
        }

        /// <summary>
        /// 得到推送数据的集合源
        /// </summary>
        /// <param name="func">推送数据的原始方法</param>
        /// <param name="step">推送的稳步</param>
        /// <param name="stepr">允许推送的走过范围</param>
        /// <param name="num">推送的数目</param>
        /// <param name="rang">推送数据的空间</param>
        /// <param name="ms">推送的间隔毫秒</param>
        /// <returns></returns>
        public Binding GetChartDataItemsSource(Func<Double, Double> func, Double step = 1,
            Double stepr = 1, Int32 num = 100, Int32 rang = 1000, Double ms = 800)
        {
            // Sets up the same moving data as RunChartData, through the same shared timer and
            // chart handler slot, then also hands back a binding to the result.
            if (num < 10) num = 10;
            if (rang < 100) rang = 100;
            this.fChartSource.pChartDataItems = new ObservableCollection<ChartDataItem>();
            for (int i = 0; i < num; i++)
            {
                this.fChartSource.pChartDataItems.Add(new ChartDataItem());
            }
            double cell = (double)(rang - (-rang)) / num;
            double key = 1;
            double vv = step;
            this.Stop();
            // The handler from an earlier RunChartData or GetChartDataItemsSource is taken off
            // first, so only one chart sweep moves the shared items.
            if (null != this.fChartTick) this.fDispatcherTimer.Tick -= this.fChartTick;
            this.Start(ms, this.fChartTick = (s, e) =>
            {
                if (vv > stepr) key = -1;
                else if (vv < -stepr) key = 1;
                vv += key * step;
                for (int i = 0; i < num; i++)
                {
                    this.fChartSource.pChartDataItems[i].pX = -rang + ((i + vv) * cell);
                    this.fChartSource.pChartDataItems[i].pY = func(this.fChartSource.pChartDataItems[i].pX);
                }
            });
            // The Source is the ChartSource and the path its collection property. Set as an
            // ItemsSource, the binding follows any later replacement of pChartDataItems by either
            // chart method, because that setter raises PropertyChanged.
            return new Binding()
            {
                Mode = BindingMode.TwoWay,
                Source = this.fChartSource,
                Path = new System.Windows.PropertyPath("pChartDataItems"),
            };
        }

        /// <summary>
        /// 获得图表的真实数据对象
        /// </summary>
        public class ChartDataItem : INotifyPropertyChanged
        {
            #region Notify Members
            /// <summary>
            /// define notify system
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// receive every notify
            /// </summary>
            /// <param name="pn">property name</param>
            private void OnPropertyChanged(String pn)
            {
                // The event fires on every set, even when the value is unchanged; with no
                // subscriber the call does nothing.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(pn));
                }
            }
            #endregion
            #region Defining All Clr-Properties
            private Double fX;
            public Double pX
            {
                get { return this.fX; }
                // Each set raises the event, which is how the timer's in-place X and Y updates
                // reach bound views.
                set { this.fX = value; this.OnPropertyChanged("pX"); }
            }
            private Double fY;
            public Double pY
            {
                get { return this.fY; }
                set { this.fY = value; this.OnPropertyChanged("pY"); }
            }
            private Boolean fIsNormal;
            /// <summary>
            /// Neither chart method here sets this flag, so items they create keep false.
            /// </summary>
            public Boolean IsNormal
            {
                get { return this.fIsNormal; }
                set { this.fIsNormal = value; this.OnPropertyChanged("IsNormal"); }
            }
            #endregion
        }

        /// <summary>
        /// 可被动态赋值的数据
        /// </summary>
        public class ChartSource : INotifyPropertyChanged
        {
            private ObservableCollection<ChartDataItem> fChartDataItems;
            /// <summary>
            /// Null until RunChartData or GetChartDataItemsSource assigns a collection.
            /// </summary>
            public ObservableCollection<ChartDataItem> pChartDataItems
            {
                get { return this.fChartDataItems; }
                set
                {
                    // Replacing the whole collection notifies bindings on this property. Changes
                    // to single items travel through their own events instead.
                    this.fChartDataItems = value;
                    OnPropertyChanged("pChartDataItems");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            private void OnPropertyChanged(string pn)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(pn));
                }
            }
        }

        /// <summary>
        /// 静态数据类型
        /// </summary>
        public enum StaticDataType
        {
            /// <summary>
            /// 单位索引数列
            /// </summary>
            单位索引,
            /// <summary>
            /// 单位随机小数列
            /// </summary>
            单位随机小数列,
            /// <summary>
            /// 索引和随机小数列
            /// </summary>
            索引和随机小数列,
            /// <summary>
            /// 索引和正弦函数列
            /// </summary>
            索引和正弦函数列,
            /// <summary>
            /// 索引和余弦函数列
            /// </summary>
            索引和余弦函数列,
            /// <summary>
            /// For this kind GetStaticData returns 7, and each row is a tuple of seven strings.
            /// </summary>
            人员表,
            /// <summary>
            /// Every rectangle of one call shares a single random size and a single random brush.
            /// </summary>
            随机单色矩形,
            /// <summary>
            /// One shared random size, but a new random brush for each rectangle.
            /// </summary>
            随机杂色矩形,
            /// <summary>
            /// Ellipses with one shared random size and brush.
            /// </summary>
            随机单色椭圆,
            /// <summary>
            /// Index, sine and cosine of the same angle, giving a count of 3.
            /// </summary>
            索引正余弦数列,
            /// <summary>
            /// Index plus three values in [0, 99), giving a count of 4.
            /// </summary>
            索引百内三随机,
            /// <summary>
            /// Index plus five values in [0, 99), giving a count of 6.
            /// </summary>
            索引百内五随机,
            /// <summary>
            /// Index plus six values in [0, 999), giving a count of 7.
            /// </summary>
            索引千内六随机,
            /// <summary>
            /// The default kind. Without a func it matches no case, so GetStaticData returns 1 and
            /// leaves pDynamicDatas as it was.
            /// </summary>
            自定义函数数列,
            /// <summary>
            /// Bordered cards numbered from 0 to count minus 1, giving a count of 1.
            /// </summary>
            顺序卡片
        }

        /// <summary>
        /// 取得静态数据
        /// </summary>
        /// <param name="sdt">静态数据类型</param>
        /// <param name="count">数据的数量</param>
        /// <param name="func">自定义求值函数</param>
        /// <returns></returns>
        public Int32 GetStaticData(StaticDataType sdt = StaticDataType.自定义函数数列, Int32 count = 100, Func<Double, Double> func = null)
        {
            // Ends up as the number of values in each item: 1 for lists of single numbers or
            // elements, 2 to 7 for tuples. It stays 1 when no case matches.
            Int32 tmp = 1;
            // Out-of-range counts are replaced rather than clamped: 3 and 20000 both become 100,
            // while 5 and 10000 are kept.
            if (count < 5 || count > 10000) count = 100;
            if (func != null)
            {
                // With a func, sdt is ignored. The step thv is a whole number from 0 to 9 plus a
                // fraction, so it lies in [0, 10), and the pairs are (0, func(0)), (thv,
                // func(thv)), and so on. A whole part of 0 makes the step below 1 and crowds the
                // points near 0.
                Double thv = mGetRan(false, 0).Next(0, 10) + mGetRan(false, 0).NextDouble();
                tmp = 2;
                List<Tuple<Double, Double>> tempvalue = new List<Tuple<Double, Double>>();
                for (Int32 i = 0; i < count; i++)
                {
                    tempvalue.Add(Tuple.Create<Double, Double>(i * thv, func(i * thv)));
                }
                this.pDynamicDatas = tempvalue;
            }
            else
            {
                // thv is 2π / n with n from 1 to 360, so the sine and cosine kinds complete one
                // cycle every n indices: n 36 gives 36 points per cycle, while n 1 samples whole
                // turns only.
                Double thv = 2 * Math.PI / mGetRan(true, 0).Next(1, 361);
                // Width and height each fall between 80 and 199, and every rectangle and ellipse
                // of this call shares them.
                Int32 wth = mGetRan(true, 0).Next(80, 200);
                Int32 hgt = mGetRan(true, 0).Next(80, 200);
                // The palette holds 15 colours, Transparent and White among them, so a shape can
                // come out transparent.
                var clrs = new[]{ Colors.Black, Colors.Blue, Colors.Brown, Colors.Cyan,
                Colors.DarkGray, Colors.Gray, Colors.Green, Colors.LightGray, Colors.Magenta,
                Colors.Orange, Colors.Purple, Colors.Red, Colors.Transparent, Colors.White, Colors.Yellow,  };
                var lmt = clrs.Length;
                // This one brush is reused by every shape in the single-colour kinds and by every
                // card, so changing its Color changes them all.
                var sbs = new SolidColorBrush(clrs[mGetRan(true, 1).Next(0, lmt)]);
                // Prefix, surname and two-choice tables used only by the 人员表 case; tmxl is the
                // surname count, passed as Next's exclusive bound.
                var rfx = new[] { "张", "王", "李", "赵", "孙", "黄", "毛", "符", "祝", "曾", "江", "陈", "雷", "田", "周", "梁", "翁", "唐", "钱", "胡", "葛", "范" };
                var had = new[] { "老", "小" };
                var tmxl = rfx.Length;
                var xbs = new[] { "男", "女" };
                switch (sdt)
                {
                    case StaticDataType.单位索引:
                        tmp = 1;
                        List<Int32> tempdata1 = new List<Int32>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            tempdata1.Add(i);
                        }
                        this.pDynamicDatas = tempdata1;
                        break;
                    case StaticDataType.单位随机小数列:
                        tmp = 1;
                        List<Double> tempdata2 = new List<Double>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            // Values in [0, 1), all drawn from fixed instance 0.
                            tempdata2.Add(mGetRan(true, 0).NextDouble());
                        }
                        this.pDynamicDatas = tempdata2;
                        break;
                    case StaticDataType.索引和随机小数列:
                        tmp = 2;
                        List<Tuple<Int32, Double>> tempdata3 = new List<Tuple<int, Double>>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            tempdata3.Add(Tuple.Create<Int32, Double>(i, this.mGetRan(true, 0).NextDouble()));
                        }
                        this.pDynamicDatas = tempdata3;
                        break;
                    case StaticDataType.索引和正弦函数列:
                        tmp = 2;
                        List<Tuple<Int32, Double>> tempdata4 = new List<Tuple<int, Double>>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            tempdata4.Add(Tuple.Create<Int32, Double>(i, Math.Sin(i * thv)));
                        }
                        this.pDynamicDatas = tempdata4;
                        break;
                    case StaticDataType.索引和余弦函数列:
                        tmp = 2;
                        List<Tuple<Int32, Double>> tempdata5 = new List<Tuple<int, Double>>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            tempdata5.Add(Tuple.Create<Int32, Double>(i, Math.Cos(i * thv)));
                        }
                        this.pDynamicDatas = tempdata5;
                        break;
                    case StaticDataType.人员表:
                        tmp = 7;
                        var res = new List<Tuple<String, String, String, String, String, String, String>>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            // The first string joins a prefix, a surname and a number from 100 to
                            // 999. Then comes a value from xbs, then whole numbers as text in
                            // 150–199, 40–119, 18–54, 1–30 and 0–99, each top being Next's
                            // exclusive bound minus one.
                            res.Add(Tuple.Create<String, String, String, String, String, String, String>(

                                had[mGetRan(false, 0).Next(0, 2)] + rfx[mGetRan(false, 0).Next(0, tmxl)] + mGetRan(false, 0).Next(100, 1000).ToString(),
                                xbs[mGetRan(false, 0).Next(0, 2)],
                                mGetRan(false, 0).Next(150, 200).ToString(),
                                mGetRan(false, 0).Next(40, 120).ToString(),
                                mGetRan(false, 0).Next(18, 55).ToString(),
                                mGetRan(false, 0).Next(1, 31).ToString(),
                                mGetRan(false, 0).Next(0, 100).ToString()));
                        }
                        this.pDynamicDatas = res;
                        break;
                    case StaticDataType.随机单色矩形:
                        tmp = 1;
                        List<Rectangle> my1 = new List<Rectangle>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            my1.Add(new Rectangle() { Width = wth, Height = hgt, Fill = sbs });
                        }
                        this.pDynamicDatas = my1;
                        break;
                    case StaticDataType.随机杂色矩形:
                        tmp = 1;
                        List<Rectangle> my2 = new List<Rectangle>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            // A new brush for each rectangle, drawn with fixed instance 1, so
                            // neighbouring rectangles can still share a colour.
                            var ty1 = new SolidColorBrush(clrs[mGetRan(true, 1).Next(0, lmt)]);
                            my2.Add(new Rectangle() { Width = wth, Height = hgt, Fill = ty1 });
                        }
                        this.pDynamicDatas = my2;
                        break;
                    case StaticDataType.随机单色椭圆:
                        tmp = 1;
                        List<Ellipse> my3 = new List<Ellipse>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            my3.Add(new Ellipse() { Width = wth, Height = hgt, Fill = sbs });
                        }
                        this.pDynamicDatas = my3;
                        break;
                    case StaticDataType.索引正余弦数列:
                        tmp = 3;
                        List<Tuple<Int32, Double, Double>> my4 = new List<Tuple<Int32, Double, Double>>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            // Sine and cosine use the same angle i * thv, so each tuple's last two
                            // values lie on the unit circle.
                            my4.Add(Tuple.Create<Int32, Double, Double>(i, Math.Sin(i * thv), Math.Cos(i * thv)));
                        }
                        this.pDynamicDatas = my4;
                        break;
                    case StaticDataType.索引百内三随机:
                        tmp = 4;
                        List<Tuple<Int32, Double, Double, Double>> my5 = new List<Tuple<Int32, Double, Double, Double>>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            // Next(0, 99) yields 0 to 98, and adding NextDouble puts each value in
                            // [0, 99). The random instance is chosen afresh for every draw.
                            my5.Add(Tuple.Create<Int32, Double, Double, Double>(i, mGetRan(false, 0).Next(0, 99) + mGetRan(false, 0).NextDouble(),
                                mGetRan(false, 0).Next(0, 99) + mGetRan(false, 0).NextDouble(), mGetRan(false, 0).Next(0, 99) + mGetRan(false, 0).NextDouble()));
                        }
                        this.pDynamicDatas = my5;
                        break;
                    case StaticDataType.索引百内五随机:
                        // Returns 6: the index plus five random values.
                        tmp = 6;
                        List<Tuple<Int32, Double, Double, Double, Double, Double>> my6 = new List<Tuple<Int32, Double, Double, Double, Double, Double>>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            my6.Add(Tuple.Create<Int32, Double, Double, Double, Double, Double>(i, mGetRan(false, 0).Next(0, 99) + mGetRan(false, 0).NextDouble(),
                                mGetRan(false, 0).Next(0, 99) + mGetRan(false, 0).NextDouble(), mGetRan(false, 0).Next(0, 99) + mGetRan(false, 0).NextDouble(),
                                mGetRan(false, 0).Next(0, 99) + mGetRan(false, 0).NextDouble(), mGetRan(false, 0).Next(0, 99) + mGetRan(false, 0).NextDouble()));
                        }
                        this.pDynamicDatas = my6;
                        break;
                    case StaticDataType.索引千内六随机:
                        tmp = 7;
                        List<Tuple<Int32, Double, Double, Double, Double, Double, Double>> my7 = new List<Tuple<Int32, Double, Double, Double, Double, Double, Double>>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            // Same pattern over [0, 999) with six values, which makes 7 with the
                            // index.
                            my7.Add(Tuple.Create<Int32, Double, Double, Double, Double, Double, Double>(i, mGetRan(false, 0).Next(0, 999) + mGetRan(false, 0).NextDouble(),
                                mGetRan(false, 0).Next(0, 999) + mGetRan(false, 0).NextDouble(), mGetRan(false, 0).Next(0, 999) + mGetRan(false, 0).NextDouble(),
                                mGetRan(false, 0).Next(0, 999) + mGetRan(false, 0).NextDouble(), mGetRan(false, 0).Next(0, 999) + mGetRan(false, 0).NextDouble(),
                                mGetRan(false, 0).Next(0, 999) + mGetRan(false, 0).NextDouble()));
                        }
                        this.pDynamicDatas = my7;
                        break;
                    case StaticDataType.顺序卡片:
                        tmp = 1;
                        List<Border> mbs = new List<Border>();
                        for (Int32 i = 0; i < count; i++)
                        {
                            // Each card shows its position in the list, and all cards are outlined
                            // and filled with the shared brush.
                            mbs.Add(this.GetCard(i, sbs));
                        }
                        this.pDynamicDatas = mbs;
                        break;
                }


            }
            // Callers read this count to know which shape pDynamicDatas now holds.
            return tmp;
        }

        private Border GetCard(Int32 text, SolidColorBrush sb)
        {
            // A 150 by 200 white card with corners rounded by 10 and a 2.8-wide border in sb.
            Border tmb = new Border()
            {
                Width = 150,
                Height = 200,
                BorderBrush = sb,
                BorderThickness = new Thickness(2.8),
                Background = new SolidColorBrush(Colors.White),
                CornerRadius = new CornerRadius(10)
            };
            // The panel sits 16 inside the border and stacks the number, an ellipse and the number
            // again from top to bottom.
            StackPanel tsp = new StackPanel()
            {
                Margin = new Thickness(16),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch
            };
            TextBlock tb1 = new TextBlock()
            {
                FontSize = 16,
                Text = text.ToString(),
                Margin = new Thickness(10, 0, 0, 0),
                FontWeight = FontWeights.ExtraBold
            };
            // Same number as the top label, pushed to the right edge and kept 10 from it.
            TextBlock tb2 = new TextBlock()
            {
                FontSize = 16,
                Text = text.ToString(),
                Margin = new Thickness(0, 0, 10, 0),
                FontWeight = FontWeights.ExtraBold,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            // An 80 by 110 ellipse in the same brush as the border, centred between the two
            // labels.
            Ellipse te = new Ellipse()
            {
                Fill = sb,
                Width = 80,
                Height = 110,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            tsp.Children.Add(tb1);
            tsp.Children.Add(te);
            tsp.Children.Add(tb2);
            tmb.Child = tsp;
            return tmb;
        }

        #region 效果
        /// <summary>
        /// 模糊
        /// </summary>
        /// <param name="radius"></param>
        /// <returns></returns>
        public Effect GetBlurEffect(Double radius = 5)
        {
            // Each call builds a new BlurEffect and overwrites fEffect; a radius of 0 leaves the
            // element unblurred.
            this.fEffect = new BlurEffect()
            {
                // 模糊半径
                Radius = radius
            };
            return this.fEffect;
        }
        /// <summary>
        /// 阴影
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="opacity"></param>
        /// <param name="shadowDepth"></param>
        /// <param name="blurRadius"></param>
        /// <returns></returns>
        public Effect GetDropShadowEffect(Color? color,
            Double direction = 315, Double opacity = 1.0d, Double shadowDepth = 5d, Double blurRadius = 5d)
        {
            // color is nullable and has no default, so callers always pass it, null included. Like
            // GetBlurEffect, this replaces fEffect, so only the last effect built is held.
            this.fEffect = new DropShadowEffect()
            {
                // 如果color没有填写，那么完整的阴影为黑色
                // 如果填写了，那么阴影为指定的颜色
                Color = color == null ? Colors.Black : (Color)color,
                // 设置阴影的方向， 0 是向右
                Direction = direction,
                // 完成时阴影的不透明度值介于0.0 ~1.0之间
                Opacity = opacity,
                // 阴影的深度是一个值，范围在0.0 到300.0之间。
                ShadowDepth = shadowDepth,
                // 阴影的模糊半径范围在0.0 到300.0之间。
                BlurRadius = blurRadius
            };
            return this.fEffect;
        }
        #endregion
        #region 转换器
        /// <summary>
        /// 设置局部平移变换
        /// </summary>
        /// <param name="x">X轴平移值，正右为平移方向</param>
        /// <param name="y">Y轴平移值，正下为平移方向</param>
        /// <returns></returns>
        public Transform GetTranslateTransformLocal(Double x, Double y)
        {
            // Local getters store the new transform in fRenderTransform before returning it. x 10
            // and y -5 move an element 10 right and 5 up.
            this.fRenderTransform = new TranslateTransform()
            {
                X = x,
                Y = y
            };
            return this.fRenderTransform;
        }
        /// <summary>
        /// 设置局部缩放变换
        /// </summary>
        /// <param name="scalex">X轴缩放值，大于1的放大，小于1的缩小</param>
        /// <param name="scaley">Y轴缩放值，大于1的放大，小于1的缩小</param>
        /// <param name="centerx">中心缩放值X坐标</param>
        /// <param name="centery">中心缩放值Y坐标</param>
        /// <returns></returns>
        public Transform GetScaleTransformLocal(Double scalex, Double scaley, Double centerx = 0, Double centery = 0)
        {
            // Scaling is about (centerx, centery): with ScaleX 2 and CenterX 50, a point at x 100
            // goes to 50 + 2 * (100 - 50) = 150. The default centre of 0 scales from the element's
            // top-left corner.
            this.fRenderTransform = new ScaleTransform()
            {
                CenterX = centerx,
                CenterY = centery,
                ScaleX = scalex,
                ScaleY = scaley
            };
            return this.fRenderTransform;
        }
        /// <summary>
        /// 设置局部旋转变换
        /// </summary>
        /// <param name="angle">旋转角度,正为顺时针</param>
        /// <param name="centerx">中心点X坐标</param>
        /// <param name="centery">中心点Y坐标</param>
        /// <returns></returns>
        public Transform GetRotateTransformLocal(Double angle, Double centerx = 0, Double centery = 0)
        {
            // The angle is in degrees around (centerx, centery): 90 about the default origin takes
            // the point (10, 0) to (0, 10).
            this.fRenderTransform = new RotateTransform()
            {
                Angle = angle,
                CenterX = centerx,
                CenterY = centery
            };
            return this.fRenderTransform;
        }
        /// <summary>
        /// 设置局部歪斜变换
        /// </summary>
        /// <param name="anglex">X轴方向角度,正顺时针</param>
        /// <param name="angley">Y轴方向角度,正顺时针</param>
        /// <param name="centerx">中心歪斜点X坐标</param>
        /// <param name="centery">中心歪斜点Y坐标</param>
        /// <returns></returns>
        public Transform GetSkewTransformLocal(Double anglex, Double angley, Double centerx = 0, Double centery = 0)
        {
            // Skew angles are in degrees. AngleX 45 shears horizontally, so a point 10 below
            // centery shifts 10 along x because tan 45° is 1.
            this.fRenderTransform = new SkewTransform()
            {
                AngleX = anglex,
                AngleY = angley,
                CenterX = centerx,
                CenterY = centery
            };
            return this.fRenderTransform;
        }
        /// <summary>
        /// 设置局部矩阵变换,(x,y)--m11,m12;--m21,m22  [X|Y|Z]--offx,offy,0
        /// </summary>
        /// <param name="m11">对X有放大缩小作用</param>
        /// <param name="m12">会产生Y倾斜顺时针</param>
        /// <param name="m21">会产生X倾斜正逆时针</param>
        /// <param name="m22">对Y有放大缩小作用</param>
        /// <param name="offsetX">X方向偏移距离</param>
        /// <param name="offsetY">Y方向偏移距离</param>
        /// <returns></returns>
        public Transform GetMatrixTransformLocal(Double m11 = 1, Double m12 = 0, Double m21 = 0, Double m22 = 1, Double offsetX = 0, Double offsetY = 0)
        {
            // A point (x, y) maps to (x * m11 + y * m21 + offsetX, x * m12 + y * m22 + offsetY).
            // With m11 2 and offsetX 10, (3, 4) becomes (16, 4), and the defaults give the
            // identity.
            this.fRenderTransform = new MatrixTransform()
            {
                Matrix = new Matrix(m11, m12, m21, m22, offsetX, offsetY)
            };
            return this.fRenderTransform;
        }

        /// <summary>
        /// 设置矩阵变换
        /// </summary>
        /// <param name="m11">对X有放大缩小作用</param>
        /// <param name="m12">会产生Y倾斜顺时针</param>
        /// <param name="m21">会产生X倾斜正逆时针</param>
        /// <param name="m22">对Y有放大缩小作用</param>
        /// <param name="offsetX">X方向偏移距离</param>
        /// <param name="offsetY">Y方向偏移距离</param>
        /// <returns></returns>
        public Transform GetMatrixTransform(Double m11 = 1, Double m12 = 0, Double m21 = 0, Double m22 = 1, Double offsetX = 0, Double offsetY = 0)
        {
            // Same matrix as GetMatrixTransformLocal, but nothing is stored.
            return new MatrixTransform()
            {
                Matrix = new Matrix(m11, m12, m21, m22, offsetX, offsetY)
            };
        }

        public CompositeTransform GetCompositeTransform(Double rotation = 0,
            Double scalex = 1, Double scaley = 1, Double skewx = 0,
            Double skewy = 0, Double translatex = 0, Double translatey = 0,
            Double centerx = 0, Double centery = 0
            )
        {
            // Stored in fRenderTransform like the Local getters, and the as cast only narrows the
            // field's type back to the object just assigned. Default arguments leave the element
            // unchanged.
            this.fRenderTransform = new CompositeTransform()
            {
                Rotation = rotation,
                ScaleX = scalex,
                ScaleY = scaley,
                SkewX = skewx,
                SkewY = skewy,
                TranslateX = translatex,
                TranslateY = translatey,
                CenterX = centerx,
                CenterY = centery
            };
            return this.fRenderTransform as CompositeTransform;
        }
        #endregion
        #region 转换器2
        /// <summary>
        /// 设置局部缩放变换
        /// </summary>
        /// <param name="scalex">X轴缩放值，大于1的放大，小于1的缩小</param>
        /// <param name="scaley">Y轴缩放值，大于1的放大，小于1的缩小</param>
        /// <param name="centerx">中心缩放值X坐标</param>
        /// <param name="centery">中心缩放值Y坐标</param>
        /// <returns></returns>
        public Transform GetScaleTransform(Double scalex, Double scaley, Double centerx = 0, Double centery = 0)
        {
            // Not stored: every call returns a separate transform, so several elements can each
            // get their own.
            return new ScaleTransform()
            {
                CenterX = centerx,
                CenterY = centery,
                ScaleX = scalex,
                ScaleY = scaley
            };
        }
        /// <summary>
        /// 设置局部平移变换
        /// </summary>
        /// <param name="x">X轴平移值，正右为平移方向</param>
        /// <param name="y">Y轴平移值，正下为平移方向</param>
        /// <returns></returns>
        public Transform GetTranslateTransform(Double x, Double y)
        {
            // A separate translation on each call, leaving fRenderTransform untouched.
            return new TranslateTransform()
            {
                X = x,
                Y = y
            };
        }
        /// <summary>
        /// 设置局部歪斜变换
        /// </summary>
        /// <param name="anglex">X轴方向角度,正顺时针</param>
        /// <param name="angley">Y轴方向角度,正顺时针</param>
        /// <param name="centerx">中心歪斜点X坐标</param>
        /// <param name="centery">中心歪斜点Y坐标</param>
        /// <returns></returns>
        public Transform GetSkewTransform(Double anglex, Double angley, Double centerx = 0, Double centery = 0)
        {
            // A separate skew on each call, with angles in degrees around the given centre.
            return new SkewTransform()
            {
                AngleX = anglex,
                AngleY = angley,
                CenterX = centerx,
                CenterY = centery
            };
        }
        /// <summary>
        /// 设置局部旋转变换
        /// </summary>
        /// <param name="angle">旋转角度,正为顺时针</param>
        /// <param name="centerx">中心点X坐标</param>
        /// <param name="centery">中心点Y坐标</param>
        /// <returns></returns>
        public Transform GetRotateTransform(Double angle, Double centerx = 0, Double centery = 0)
        {
            // A separate rotation on each call; the angle is in degrees around (centerx, centery).
            return new RotateTransform()
            {
                Angle = angle,
                CenterX = centerx,
                CenterY = centery
            };
        }
        #endregion
    }

}

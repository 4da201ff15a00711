// Stand-in for Silverlight 5's System.Windows.Media.Animation: timelines and storyboards as the
// values the libraries build, and easing functions that compute. There is no animation clock, so
// Begin and Stop only record the storyboard's state.
using System;
using System.Collections.ObjectModel;

namespace System.Windows.Media.Animation
{
    public enum FillBehavior { HoldEnd, Stop }
    public enum EasingMode { EaseOut, EaseIn, EaseInOut }

    /// <summary>
    /// This holds only a count here; Silverlight's RepeatBehavior can also be a duration or
    /// Forever.
    /// </summary>
    public struct RepeatBehavior
    {
        public RepeatBehavior(double count) : this() { Count = count; }
        public double Count { get; private set; }
    }

    public interface IEasingFunction
    {
        double Ease(double normalizedTime);
    }

    public abstract class EasingFunctionBase : DependencyObject, IEasingFunction
    {
        public EasingMode EasingMode { get; set; }

        /// <summary>Applies EasingMode over EaseInCore, as Silverlight does.</summary>
        public double Ease(double normalizedTime)
        {
            switch (EasingMode)
            {
                case EasingMode.EaseIn:
                    return EaseInCore(normalizedTime);
                case EasingMode.EaseOut:
                    return 1.0 - EaseInCore(1.0 - normalizedTime);
                default:
                    return normalizedTime < 0.5
                        ? EaseInCore(normalizedTime * 2.0) * 0.5
                        : (1.0 - EaseInCore((1.0 - normalizedTime) * 2.0)) * 0.5 + 0.5;
            }
        }

        protected abstract double EaseInCore(double normalizedTime);
    }

    public abstract class Timeline : DependencyObject
    {
        public bool AutoReverse { get; set; }
        public TimeSpan? BeginTime { get; set; } = TimeSpan.Zero;
        public Duration Duration { get; set; }
        public FillBehavior FillBehavior { get; set; }
        public RepeatBehavior RepeatBehavior { get; set; } = new RepeatBehavior(1);
        public double SpeedRatio { get; set; } = 1;
    }

    public class TimelineCollection : Collection<Timeline> { }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public double? By { get; set; }
        public IEasingFunction EasingFunction { get; set; }
    }

    public class ColorAnimation : Timeline
    {
        public Color? From { get; set; }
        public Color? To { get; set; }
        public Color? By { get; set; }
        public IEasingFunction EasingFunction { get; set; }
    }

    public class PointAnimation : Timeline
    {
        public Point? From { get; set; }
        public Point? To { get; set; }
        public Point? By { get; set; }
        public IEasingFunction EasingFunction { get; set; }
    }

    public class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.RegisterAttached("Target", typeof(DependencyObject), typeof(Storyboard), new PropertyMetadata(null));
        public static readonly DependencyProperty TargetPropertyProperty =
            DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), new PropertyMetadata(null));

        public Storyboard() { Children = new TimelineCollection(); }
        public TimelineCollection Children { get; private set; }
        /// <summary>
        /// IsRunning belongs to this stub; Silverlight reports a storyboard's state through
        /// GetCurrentState.
        /// </summary>
        public bool IsRunning { get; private set; }

        public void Begin() { IsRunning = true; }
        public void Stop() { IsRunning = false; }

        public static void SetTarget(Timeline timeline, DependencyObject target) { timeline.SetValue(TargetProperty, target); }
        public static DependencyObject GetTarget(Timeline timeline) { return (DependencyObject)timeline.GetValue(TargetProperty); }
        public static void SetTargetProperty(Timeline element, PropertyPath path) { element.SetValue(TargetPropertyProperty, path); }
        public static PropertyPath GetTargetProperty(Timeline element) { return (PropertyPath)element.GetValue(TargetPropertyProperty); }
    }
}

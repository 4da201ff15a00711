/*
 * Converts the constructor's millisecond numbers into WPF TimeSpan and Duration values and wraps
 * the repeat count in a RepeatBehavior.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Evbezo.Timeline
{
    /// <summary>
    /// Shared timing settings copied onto an Entityx animation by SetArgument; durations and the
    /// begin delay are in milliseconds.
    /// </summary>
    public struct TlArgument
    {
        public TlArgument(double durationv, double repeat = 1, bool rever = false, IEasingFunction fun = null, double bgtime = 0, CartoonType ct = CartoonType.None)
        {
            autoReverse = rever;
            beginTime = TimeSpan.FromMilliseconds(bgtime);
            // A duration of 0 falls back to 500 ms, so TlArgument(0) plays for half a second.
            duration = new Duration(TimeSpan.FromMilliseconds(durationv == 0 ? 500 : durationv));
            // Stop makes the animated property return to its base value when the animation ends,
            // rather than holding the final frame.
            fillBehavior = FillBehavior.Stop;
            // The count of 1 plays once and 1.5 plays one and a half times; a negative count
            // throws.
            repeatBehavior = new RepeatBehavior(repeat);
            SpeedRatio = 1;
            easingFunction = fun;
            cartoonType = ct;
        }

        public bool autoReverse;
        public TimeSpan? beginTime;
        public Duration duration;
        public IEasingFunction easingFunction;
        public FillBehavior fillBehavior;
        public RepeatBehavior repeatBehavior;
        public CartoonType cartoonType;
        public double SpeedRatio;
    }
}

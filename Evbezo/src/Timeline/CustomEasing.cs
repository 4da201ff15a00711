/*
 * Adapts a caller-supplied function into a WPF easing curve: EaseInCore runs normalized time
 * through the delegate, and the inherited EasingMode (EaseOut by default) decides how that curve
 * is mirrored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Evbezo.Timeline
{
    public class CustomEasing: EasingFunctionBase
    {

        public CustomEasing(Func<double, double> easeInCore)
            : base()
        {
            this.easeInCore = easeInCore;
        }

        Func<double, double> easeInCore = null;
        protected override double EaseInCore(double normalizedTime)
        {
            if (easeInCore != null)
            {
                return easeInCore(normalizedTime);
            }
            // Without a delegate the curve is linear.
            return normalizedTime;     
        }
    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Evbezo.Timeline
{
    /// <summary>
    /// Easing whose ease-in curve is a caller-supplied function of normalized time.
    /// </summary>
    public class CustomEasing: EasingFunctionBase
    {

        public CustomEasing(Func<double, double> easeInCore)
            : base()
        {
            f1 = easeInCore;
        }

        Func<double, double> f1 = null;
        /// <summary>
        /// With no function the curve is linear, returning the input unchanged.
        /// </summary>
        protected override double EaseInCore(double normalizedTime)
        {
            if (f1 != null)
            {
                return f1(normalizedTime);
            }
            return normalizedTime;     
        }
    }
}

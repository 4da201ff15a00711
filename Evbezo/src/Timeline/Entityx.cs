/*
 * Holds both a double animation and a color animation, and whichever value setter ran last (Valued
 * or Valuec) picks the one that is active. SetArgument, SetEasing and the implicit conversion to
 * Timeline all act on the active animation only. Until a value is set, SetArgument and SetEasing
 * do nothing and the conversion throws, so a value must be set before the entity is added to a
 * Storyboard. The group fields let EntityxsAction find entities by group name and then by text or
 * numeric index within that group.
 */
using System;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace Evbezo.Timeline
{
    public class Entityx
    {
        public string groupName;
        public string groupIndex;
        public int groupIdx;
        public double Valued
        {
            get
            {
                // Reads back the animation's To target, giving 0 while none has been set.
                return Da.To == null ? 0 : Da.To.Value;
            }
            set
            {
                Da.To = value;
                isDouble = true;
            }
        }

        public Color Valuec
        {
            get
            {
                // Transparent stands in while no color target has been set.
                return Ca.To == null ? Colors.Transparent : Ca.To.Value;
            }
            set
            {
                Ca.To = value; isDouble = false;
            }
        }

        public DoubleAnimation Da
        {
            get;
            set;
        }

        public ColorAnimation Ca
        {
            get;
            set;
        }
        public Entityx()
        {
            Da = new DoubleAnimation();
            Ca = new ColorAnimation();         
        }
        /// <summary>
        /// Null until a value setter runs; true selects Da, false selects Ca.
        /// </summary>
        bool? isDouble;
        /// <summary>
        /// Copies every timing field of tla onto the active animation, including its easing, so it
        /// replaces any curve set earlier by SetEasing; call SetEasing afterwards to keep a custom
        /// curve.
        /// </summary>
        public void SetArgument(TlArgument tla)
        {
            if (isDouble != null)
            {
                if (isDouble == true)
                {
                    Da.AutoReverse = tla.autoReverse;
                    Da.BeginTime = tla.beginTime;
                    Da.Duration = tla.duration;
                    Da.EasingFunction = tla.easingFunction;
                    Da.FillBehavior = tla.fillBehavior;
                    Da.RepeatBehavior = tla.repeatBehavior;
                    Da.SpeedRatio = tla.SpeedRatio;
                }
                else
                {
                    Ca.AutoReverse = tla.autoReverse;
                    Ca.BeginTime = tla.beginTime;
                    Ca.Duration = tla.duration;
                    Ca.EasingFunction = tla.easingFunction;
                    Ca.FillBehavior = tla.fillBehavior;
                    Ca.RepeatBehavior = tla.repeatBehavior;
                    Ca.SpeedRatio = tla.SpeedRatio;
                }            
            }   
        }

        public void SetEasing(System.Func<double,double> fun)
        {
            if (isDouble != null)
            {
                if (isDouble == true)
                {
                    // Overwrites whatever easing SetArgument copied in.
                    Da.EasingFunction = new CustomEasing(fun);
                }
                else
                {
                    Ca.EasingFunction = new CustomEasing(fun);
                }
            }        
        }

        /// <summary>
        /// Lets an entity be passed wherever a Timeline is expected, for example when it is added
        /// to a Storyboard's Children.
        /// </summary>
        public static implicit operator System.Windows.Media.Animation.Timeline(Entityx x)
        {
            if (x.isDouble != null)
            {
                if (x.isDouble == true)
                {
                    return x.Da;
                }
                else if (x.isDouble == false)
                {
                    return x.Ca;
                }
            }
            else
            {
                // Thrown when neither Valued nor Valuec has been set.
                throw new Exception("实体设置值之前不能被载入Storyboard");
            }
            // Not reached in practice, because a non-null isDouble is either true or false.
            return null;
        }
    }
}

using System;
using System.Windows.Controls;
using System.Reflection;
namespace  CaseMap 
{
    /// <summary>
    /// Thrown while a page is being loaded so the failed call can be recorded and replayed later
    /// through Invoke.
    /// </summary>
    public class BagException:Exception 
    {
        MethodBase mb;
        public string id;
        object[] parameters;
        object trigger;
        public BagException(string id)
        {
            this.id = id;
        }
        /// <summary>
        /// Record must have run first; otherwise mb is null and this throws.
        /// </summary>
        public void Invoke()
        {
            mb.Invoke(trigger, parameters);
        }
        internal void Record(Map m,MethodBase mb,object[] p)
        {
            parameters = p;
            trigger = m;
            this.mb = mb;
        }
    }

}

/*
 * Wraps one part object, either an XObj2 or an XObj3, with a group name, its own name and its
 * index within an XModel. XModel.AddParts creates these through the internal constructors. XObj
 * exposes whichever object was set, so callers can treat both kinds alike.
 */
using XNA=Microsoft.Xna.Framework;

namespace XnaCanvas
{
    public class XObjectBag
    {
        public string partName;
        public string name;
        public int num;
        public XObj2 xobj2;
        public XObj3 xobj3;
        public XObject XObj
        {
            get {
                // Each constructor sets only one of the two fields, so this returns the object the
                // bag was built with unless the public fields are reassigned.
                if (xobj2 != null)
                {
                    return xobj2;
                }
                return xobj3;
            }
        }

        internal XObjectBag(string name, string partName, XObj2 xobj2, int num, XModel xm)
        {
            this.name = name;
            this.partName = partName;
            this.xobj2 = xobj2;
            this.num = num;
            // The part takes the model's scene for now; XModel.Present hands it the model's
            // current one.
            xobj2.xsence = xm.xsence;
        }

        internal XObjectBag(string name, string partName, XObj3 xobj3, int num, XModel xm)
        {
            this.name = name;
            this.partName = partName;
            this.xobj3 = xobj3;
            this.num = num;
            xobj3.xsence = xm.xsence;
        }
    }
}

/*
 * Wraps an array of Entityx so entries can be found by position, by group name, or by text or
 * numeric index within a group. The Storyboard property is only stored here.
 */
using System;
using System.Linq;
using System.Windows.Media.Animation;

namespace Evbezo.Timeline
{
    public class EntityxsAction
    {
        public Storyboard Storyboard
        {
            get;
            set;
        }
        Entityx[] exs;
        public EntityxsAction(Entityx[] exs)
        {
            this.exs = exs;
        }

        public Entityx this[int idx]
        {
            get
            {
                return exs[idx];
            }
        }
        public Entityx[] this[string group]
        {
            get
            {
                // Builds a new array on each call; it is empty when no entity has that group name.
                return exs.Where((item) => { return item.groupName == group; }).ToArray();
            }
        }
        public Entityx Get(Entityx[] groupx, string groupIndex)
        {
            // Single throws when no member or more than one member matches, so indices must be
            // unique within a group.
            return groupx.Single((x) => { return x.groupIndex == groupIndex; });
        }
        public Entityx Get(Entityx[] groupx, int groupIdx)
        {
            return groupx.Single((x) => { return x.groupIdx == groupIdx; });
        }
    }
}

/*
 * Holds three or four values in tuples whose items are set only in the constructors, as their
 * setters are private, and supports a membership lookup: indexing a tuple with any object gives
 * back that same tuple when one of its items equals the object, and null otherwise.
 */
using System;

namespace ArithCollect
{
    /// <summary>
    /// Builds Tople tuples.
    /// </summary>
    public static class Tople
    {
        /// <summary>
        /// The type arguments are inferred from the items, so Tople.C(1, "a", 2.0) gives a
        /// Tople&lt;int, string, double&gt;.
        /// </summary>
        public static Tople<T1, T2, T3> C<T1, T2, T3>(T1 item1, T2 item2, T3 item3)
        {
            return new Tople<T1, T2, T3>(item1, item2, item3);
        }
        public static Tople<T1, T2, T3, T4> C<T1, T2, T3, T4>(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            return new Tople<T1, T2, T3, T4>(item1, item2, item3, item4);
        }
    }

    public class Tople<T1, T2, T3>
    {
        public T1 Item1 { get; private set; }
        public T2 Item2 { get; private set; }
        public T3 Item3 { get; private set; }
        public Tople(T1 item1, T2 item2, T3 item3)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
        }
        /// <summary>
        /// The tuple itself when one of its items equals value, else null.
        /// </summary>
        public Tople<T1, T2, T3> this[object value]
        {
            // object.Equals returns true for two nulls, so [null] matches any null item, and
            // otherwise defers to the item's own Equals, so boxed types must agree: for Tople.C(1,
            // "a", 2.0), ["a"] gives the tuple but [2] gives null, because the double 2.0 does not
            // equal the int 2.
            get { return Equals(Item1, value) || Equals(Item2, value) || Equals(Item3, value) ? this : null; }
        }
    }

    public class Tople<T1, T2, T3, T4>
    {
        public T1 Item1 { get; private set; }
        public T2 Item2 { get; private set; }
        public T3 Item3 { get; private set; }
        public T4 Item4 { get; private set; }
        public Tople(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
        }
        /// <summary>
        /// The tuple itself when one of its items equals value, else null.
        /// </summary>
        public Tople<T1, T2, T3, T4> this[object value]
        {
            // Same test over four items; the first match skips the rest.
            get { return Equals(Item1, value) || Equals(Item2, value) || Equals(Item3, value) || Equals(Item4, value) ? this : null; }
        }
    }
}

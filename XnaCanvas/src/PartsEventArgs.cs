/*
 * Wraps a list of part bags as event data for handlers that take a set of parts.
 */
using System;
using System.Collections.Generic;

namespace XnaCanvas
{
    public class PartsEventArgs:EventArgs
    {
        /// <summary>トリガーエリア</summary>
        public List<XObjectBag> parts;
        public PartsEventArgs(List<XObjectBag> e)
        {
            parts = e;
        }
    }
}

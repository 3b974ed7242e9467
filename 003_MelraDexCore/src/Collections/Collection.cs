/*
 * Extends the framework Collection with AddRange, which appends the items of a sequence one by one
 * through Add, in enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MelraDex.Core.Collections
{
    [Serializable]
    public class Collection<T> : System.Collections.ObjectModel.Collection<T>
    {
        public void AddRange(IEnumerable<T> collection)
        {
            // A null source adds nothing and does not throw.
            if (collection != null)
            {
                foreach (T item in collection)
                {
                    Add(item);
                }
            }
        }
    }
}

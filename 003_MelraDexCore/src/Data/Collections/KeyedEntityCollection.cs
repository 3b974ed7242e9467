/*
 * Abstract keyed base: subclasses must supply GetKeyForItem, and the class adds a null-tolerant
 * AddRange and an optional TotalCount.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public abstract class KeyedEntityCollection<TKey, TItem> : KeyedCollection<TKey, TItem>
    {
       

        /// <summary>
        /// A null argument adds nothing; a duplicate key makes Add throw partway, leaving the
        /// earlier items added.
        /// </summary>
        public void AddRange(IEnumerable<TItem> collection)
        {
            if (collection != null)
            {
                foreach (TItem t in collection)
                    this.Add(t);
            }
        }

        public int? TotalCount { get; set; }
        
    }
}

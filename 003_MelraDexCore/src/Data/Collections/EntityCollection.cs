/*
 * Generic base for the entity lists: a Collection<T> that adds a null-tolerant AddRange, an
 * optional TotalCount and a per-instance Properties hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class EntityCollection<T> : Collection<T>
    {
        /// <summary>
        /// A null argument adds nothing; each item goes through Add, so duplicates and nulls are
        /// kept as given.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            if (collection != null)
            {
                foreach (T t in collection)
                    Add(t);
            }
        }

        public int? TotalCount { get; set; }

        /// <summary>
        /// Created with the instance and exposed read-only, so callers share this one table.
        /// </summary>
        private Hashtable _propertiesHashTable = new Hashtable();
        public Hashtable Properties
        {
            get
            {
                return _propertiesHashTable;
            }
        }

    }
}

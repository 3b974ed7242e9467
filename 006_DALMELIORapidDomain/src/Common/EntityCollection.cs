/*
 * A Collection<T> that adds bulk insertion, an optional total count and a free-form property bag,
 * used for an entity's child collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DALMELIO.Rapid.Domain.Common
{
    [Serializable]
    public class EntityCollection<T> : Collection<T>
    {
        public void AddRange(IEnumerable<T> collection)
        {
            // A null source is skipped instead of throwing, so AddRange(null) leaves the
            // collection unchanged.
            if (collection != null)
            {
                foreach (var item in collection)
                {
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Stays null until a caller sets it and is never derived from Count.
        /// </summary>
        public int? TotalCount { get; set; }

        private readonly Hashtable _propertiesHashTable = new Hashtable();
        /// <summary>
        /// Returns the same Hashtable instance each time, so callers share and change its contents
        /// even though the reference itself cannot be replaced.
        /// </summary>
        public Hashtable Properties
        {
            get
            {
                return _propertiesHashTable;
            }
        }
    }
}

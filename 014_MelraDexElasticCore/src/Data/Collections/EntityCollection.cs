namespace MelraDex.Elastic.Core.Data.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Represents a collection of entity instances.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    [Serializable()]
    public class EntityCollection<T> : Collection<T>
    {
        /// <summary>
        /// Gets or sets the total count of the entities in the collection.
        /// </summary>
        /// <remarks>
        /// This maybe different from the Count which gives the number of items actually fetched from the database.
        /// </remarks>
        public int? TotalCount { get; set; }

        /// <summary>
        /// Gets the properties hash table.
        /// </summary>
        public Hashtable Properties
        {
            // The same Hashtable instance is returned on every call; callers add and remove
            // entries on it directly, since there is no setter.
            get
            {
                return _propertiesHashTable;
            }
        }

        /// <summary>
        /// Adds an array of objects to the collection.
        /// </summary>
        /// <param name="collection">The collection that contains the objects to add.</param>
        public void AddRange(IEnumerable<T> collection)
        {
            // A null source is ignored rather than throwing an exception; null items inside the
            // source are still added.
            if (collection != null)
            {
                foreach (T item in collection)
                {
                    // Items go through Add one at a time, so any InsertItem override in a derived
                    // collection runs for each item.
                    this.Add(item);
                }
            }
        }

        #region Member Variables

        /// <summary>
        /// Created with each collection; it is not tied to TotalCount or to the items.
        /// </summary>
        private Hashtable _propertiesHashTable = new Hashtable();
        #endregion
    }
}

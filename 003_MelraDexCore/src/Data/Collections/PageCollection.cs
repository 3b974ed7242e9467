/*
 * Keys Page entities by Id through KeyedEntityCollection and re-exposes the base Items list as a
 * public property, hiding the inherited member with `new`.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Collection class for a collection of pages
    /// </summary>
    [Serializable]
    public class PageCollection : KeyedEntityCollection<int, Page>
    {
        protected override int GetKeyForItem(Page item)
        {
            return item.Id;
        }

        /// <summary>
        /// Returns the base list itself, so callers read the same items the collection holds.
        /// </summary>
        public new IList<Page> Items
        {
            get { return base.Items; }
        }
    }
}

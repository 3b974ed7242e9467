/*
 * Holds Category entities; GetEnabled yields only enabled categories, and its filter runs only
 * when the result is enumerated, so it reflects the items present at that moment.
 */
using System;
using System.Collections.Generic;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class CategoryCollection : EntityCollection<Category>
    {
        /// <summary>
        /// Retrievs all enabled items
        /// </summary>
        public IEnumerable<Category> GetEnabled()
        {
            foreach (Category category in Items)
                if (category.Enabled) yield return category;
        }
    }
}

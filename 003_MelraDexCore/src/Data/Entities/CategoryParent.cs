#region using

using System;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a category together with its parent.
    /// </summary>
    [Serializable]
    public class CategoryParent
    {
        /// <summary>
        /// Gets or sets the category id.
        /// </summary>
        /// <value>The category id.</value>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the subcategory id.
        /// </summary>
        /// <value>The subcategory id.</value>
        public int SubcategoryId { get; set; }

        /// <summary>
        /// Gets or sets the parent category id.
        /// </summary>
        /// <value>The parent category id.</value>
        public int? ParentCategoryId { get; set; }

        /// <summary>
        /// Gets or sets the category name.
        /// </summary>
        /// <value>The category name.</value>
        public string CategoryName { get; set; }

        /// <summary>
        /// The category's own type, which IsChild, IsBranch, IsLeaf and IsTrunk on Category test.
        /// </summary>
        public CategoryType CategoryType { get; set; }
    }
}

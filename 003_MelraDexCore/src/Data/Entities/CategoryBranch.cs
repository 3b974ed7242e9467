#region using

using System;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for DALCategoryLink.
    /// </summary>
    [Serializable]
    public class CategoryBranch : EntityBase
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
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public CategoryBranchType BranchType { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [display in digest view].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [display in digest view]; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayInDigestView { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CategoryBranch"/> is hidden.
        /// </summary>
        /// <value><c>true</c> if hidden; otherwise, <c>false</c>.</value>
        public bool Hidden { get; set; }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        /// <value>The sort order.</value>
        public int SortOrder { get; set; }
        
        /// <summary>
        /// This is used to give a custom display name for category listing page for
        /// appliances.
        /// </summary>
        public string JumpPageDisplayName { get; set; }
    }
}

#region using

using System;

#endregion


namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for DALCategorySpecificationType.
    /// </summary>
    [Serializable]
    public class CategorySpecificationType : EntityBase
    {
        /// <summary>
        /// Gets or sets the category id.
        /// </summary>
        /// <value>The category id.</value>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the specification type id.
        /// </summary>
        /// <value>The specification type id.</value>
        public int SpecificationTypeId { get; set; }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        /// <value>The sort order.</value>
        public int SortOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show in matrix].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show in matrix]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowInMatrix { get; set; }

        /// <summary>
        /// Gets or sets the length of the spec display.
        /// </summary>
        /// <value>The length of the spec display.</value>
        public int SpecDisplayLength { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the width of the CSS.
        /// </summary>
        /// <value>The width of the CSS.</value>
        public double CssWidth { get; set; }

        /// <summary>
        /// A separate switch from ShowInMatrix; the two are set independently.
        /// </summary>
        public bool ShowInHorizontalMatrix { get; set; }

    }
}

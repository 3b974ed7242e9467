using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="SearchOptionToSearchOption"/> entity.
    /// <remarks>
    /// Backing Table: src_SearchOptionToSearchOption
    /// </remarks>
    /// </summary>
    [Serializable]
    public class SearchOptionToSearchOption: EntityBase
    {
        /// <summary>
        /// Gets or sets the parent SearchOptionId.
        /// </summary>
        /// <seealso cref="int"/>
        public int ParentSearchOptionId { get; set; }

        /// <summary>
        /// Gets or sets the child SearchOptionId.
        /// </summary>
        /// <seealso cref="int"/>
        public int ChildSearchOptionId { get; set; }
    }
}

using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="SearchGroup"/> entity
    /// <remarks>
    /// BackingTable: src_SearchGroup
    /// </remarks>
    /// </summary>
    [Serializable]
    public class SearchGroup : EntityBase
    {
        /// <summary>
        /// Gets or sets the siteId.
        /// </summary>
        /// <seealso cref="int"/>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets ParentSearchGroupId.
        /// </summary>
        /// <seealso cref="int"/>
        public Int32? ParentSearchGroupId { get; set; }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <seealso cref="string"/>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Description associated with the object.
        /// </summary>
        /// <seealso cref="string"/>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to count options in this group or not.
        /// </summary>
        /// <seealso cref="bool"/>
        public Boolean AddOptionsAutomatically { get; set; }

        /// <summary>
        /// Gets or sets the Prefix Text associated with the object.
        /// </summary>
        /// <seealso cref="string"/>
        public string PrefixText { get; set; }

        /// <summary>
        /// Gets or sets the Suffix Text associated with the object.
        /// </summary>
        /// <seealso cref="string"/>
        public string SuffixText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the search is enabled for the search group.
        /// </summary>
        /// <seealso cref="bool"/>
        public bool SearchEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the search group is locked.
        /// </summary>
        /// <seealso cref="bool"/>
        public bool Locked { get; set; }
    }
}

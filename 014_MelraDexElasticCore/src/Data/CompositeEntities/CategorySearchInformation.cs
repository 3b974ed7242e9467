namespace MelraDex.Elastic.Core.Data.CompositeEntities
{
    using System;

    using MelraDex.Elastic.Core.Data.Collections;
    using MelraDex.Elastic.Core.Data.Entities;

    /// <summary>
    /// Entity class to hold information for the Category Search
    /// </summary>
    [Serializable()]
    public class CategorySearchInformation
    {
        /// <summary>
        /// Gets or sets Index Name
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// Gets or sets SearchText
        /// </summary>
        public string SearchText { get; set; }

        /// <summary>
        /// Gets or sets From
        /// </summary>
        public int From { get; set; }

        /// <summary>
        /// Gets or sets Size
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets completeness multiplier setting for the search
        /// </summary>
        public double CompletenessMultiplier { get; set; }

        /// <summary>
        /// Gets or sets business value multiplier setting for the search
        /// </summary>
        public double BusinessValueMultiplier { get; set; }

        /// <summary>
        /// Gets or sets SortBy
        /// </summary>
        public string SortBy { get; set; }

        /// <summary>
        /// Gets or sets SortOrder
        /// </summary>
        public string SortOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to sort by the Search enabled value of the search specification
        /// </summary>
        public bool SortBySearchEnabledSpec { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Retrieve only the unique vendors in the search. This should be used for the first page load only.
        /// Currently not in use.
        /// </summary>
        public bool RetrieveUniqueVendors { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether debug enabled
        /// </summary>
        public bool Debug { get; set; }

        /// <summary>
        /// Gets or sets SortSpecTypeId
        /// </summary>
        public int SortSpecTypeId { get; set; }

        /// <summary>
        /// Gets or sets the rank for the search. This value be used when the search is done for the categories with SortByTopRankProduct flag set to true.
        /// For other category / sort by values with rank based ordering set to true (such as number of views for week etc) this value should refer to Featured rank.
        /// </summary>
        public int? Rank { get; set; }

        /// <summary>
        /// Gets or sets FilterVendorIds
        /// </summary>
        public string FilterVendorIds { get; set; }

        /// <summary>
        /// Gets or sets DiscardProductIds
        /// </summary>
        public string DiscardProductIds { get; set; }

        /// <summary>
        /// Gets or sets ChildProductIds
        /// </summary>
        public string ChildProductIds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Retrieve TotalProduct Data with the search or not
        /// </summary>
        public bool IncludeTotalProductData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ShowInMatrix filter enabled
        /// </summary>
        public bool EnableShowInMatrixFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether scripts should be disabled
        /// </summary>
        public bool DisableScripts { get; set; }

        /// <summary>
        /// Gets or sets Country
        /// </summary>
        public Country Country { get; set; }

        /// <summary>
        /// Gets or sets Category
        /// </summary>
        public Category Category { get; set; }

        /// <summary>
        /// Gets or sets category aspects with Aspect contents settings
        /// </summary>
        public CategorySearchAspectContentCollection AspectContents { get; set; }

        /// <summary>
        /// Gets or sets SearchOptions
        /// </summary>
        public SearchOptionCollection SearchOptions { get; set; }
    }
}

namespace MelraDex.Elastic.Core.Data.CompositeEntities
{
    using System;

    using MelraDex.Elastic.Core.Data.Collections;
    using MelraDex.Elastic.Core.Data.Entities;

    /// <summary>
    /// Entity class to hold information for the Category Featured Product search
    /// </summary>
    [Serializable()]
    public class CategorySearchFeaturedProductInformation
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
        /// Gets or sets MinScore
        /// </summary>
        public double MinScore { get; set; }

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
        /// Gets or sets a value indicating whether debug enabled
        /// </summary>
        public bool Debug { get; set; }

        /// <summary>
        /// Gets or sets FilterVendorIds
        /// </summary>
        public string FilterVendorIds { get; set; }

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

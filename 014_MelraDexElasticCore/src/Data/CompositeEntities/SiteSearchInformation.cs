namespace MelraDex.Elastic.Core.Data.CompositeEntities
{
    using System;

    using MelraDex.Elastic.Core.Data.Collections;
    using MelraDex.Elastic.Core.Data.Entities;

    /// <summary>
    /// Entity class to hold the Search Results and controls for the Site Search
    /// </summary>
    [Serializable()]
    public class SiteSearchInformation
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
        /// Gets or sets Country
        /// </summary>
        public Country Country { get; set; }

        /// <summary>
        /// Gets or sets Size
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets SortBy
        /// </summary>
        public string SortBy { get; set; }

        /// <summary>
        /// Gets or sets VendorIds
        /// </summary>
        public string VendorIds { get; set; }

        /// <summary>
        /// Gets or sets CategoryIds
        /// </summary>
        public string CategoryIds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RetrieveVendorsData
        /// </summary>
        public bool RetrieveVendorsData { get; set; }

        /// <summary>
        /// Gets or sets ArticleTypes
        /// </summary>
        public ArticleTypeCollection ArticleTypes { get; set; }

        /// <summary>
        /// Gets or sets SpecTypeId
        /// </summary>
        public int? SpecTypeId { get; set; }
    }
}

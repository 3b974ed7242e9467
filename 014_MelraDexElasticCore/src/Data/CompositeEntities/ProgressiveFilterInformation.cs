namespace MelraDex.Elastic.Core.Data.CompositeEntities
{
    using System;
    using System.Collections.Generic;

    using MelraDex.Elastic.Core.Data.Entities;

    /// <summary>
    /// Entity class to hold the Search Results and controls for the Category page search
    /// </summary>
    [Serializable()]
    public class ProgressiveFilterInformation
    {
        /// <summary>
        /// Gets or sets FilterType
        /// </summary>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets FilterId
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets or sets SearchInfo
        /// </summary>
        public CategorySearchInformation SearchInfo { get; set; }

        /// <summary>
        /// Gets FacetName
        /// </summary>
        public string FacetName { get { return this.ContentType + "_" + this.ContentId; } }

        /// <summary>
        /// Gets or sets ValidContents
        /// </summary>
        public Dictionary<int, int> ValidContents { get; set; }
    }
}

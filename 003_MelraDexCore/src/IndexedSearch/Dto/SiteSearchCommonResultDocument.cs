namespace MelraDex.Core.IndexedSearch.Dto
{
    /// <summary>
    /// Common search result document which will store common fields used in    
    /// all indexes
    /// </summary>
    public class SiteSearchCommonResultDocument
    {
        /// <summary>
        /// Id of the entity
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// url for the current result
        /// </summary>
        public string FixedUrl { get; set; }

        /// <summary>
        /// Name of the content
        /// </summary>
        public string ContentName { get; set; }

        /// <summary>
        /// External url
        /// </summary>
        public string ExternalUrl { get; set; }

        /// <summary>
        /// Should link open in new window
        /// </summary>
        public bool NewWindow { get; set; }

        /// <summary>
        /// Score of the result
        /// </summary>
        public double? Score { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current result has images
        /// </summary>
        public bool HasImage { get; set; }

        /// <summary>
        /// Synopsis
        /// </summary>
        public string Synopsis { get; set; }
    }
}

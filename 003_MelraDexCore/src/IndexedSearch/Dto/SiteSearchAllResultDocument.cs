namespace MelraDex.Core.IndexedSearch.Dto
{
    /// <summary>
    /// Search result node
    /// </summary>
    public class SiteSearchAllResultDocument
    {
        /// <summary>
        /// Common piece of search result document
        /// </summary>
        public SiteSearchCommonResultDocument CommonResult { get; set; }

        /// <summary>
        /// Content type of the result
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Article specific plural type string
        /// </summary>
        public string ArticleTypeName { get; set; }
    }
}

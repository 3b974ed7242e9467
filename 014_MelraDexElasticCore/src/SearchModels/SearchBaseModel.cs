namespace MelraDex.Elastic.Core.SearchModels
{
    /// <summary>
    /// Fields shared by every indexed content type; BaseDocument maps them to site_id, content_id,
    /// fixed_url, name and display_name.
    /// </summary>
    public class SearchBaseModel
    {
        #region Properties

        /// <summary>
        /// SiteId
        /// </summary>
        public int SiteId { get; set; }
        /// <summary>
        /// Content Id
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// FixedUrl
        /// </summary>
        public string FixedUrl { get; set; }

        /// <summary>
        /// ContentName
        /// </summary>
        public string ContentName { get; set; }
        /// <summary>
        /// Display Name
        /// </summary>
        public string DisplayName { get; set; }
        #endregion
    }
}

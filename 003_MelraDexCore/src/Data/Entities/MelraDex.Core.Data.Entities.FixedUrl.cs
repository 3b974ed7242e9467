namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents an Fixed URL entity in VP.
    /// </summary>
    [Serializable]
    public class FixedUrl : EntityBase
    {
        /// <summary>
        /// A new FixedUrl is included in the sitemap by default. The bool default of false would
        /// otherwise leave it out unless a caller set the flag explicitly.
        /// </summary>
        public FixedUrl()
        {
            IncludeInSitemap = true;
        }
        #region Properties

        /// <summary>
        /// Gets and sets the URL.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets and sets the Site Id.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets and sets the Page Id.
        /// </summary>
        public int PageId { get; set; }

        /// <summary>
        /// Gets and sets the ContentType.
        /// </summary>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets and sets the Content Id.
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets and sets the QueryString.
        /// </summary>
        public string QueryString { get; set; }

        /// <summary>
        /// Gets and sets the indicator of whether to show in sitemap.
        /// </summary>
        public bool IncludeInSitemap { get; set; }

        #endregion

    }
}

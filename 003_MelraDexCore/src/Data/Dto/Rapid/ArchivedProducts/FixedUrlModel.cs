using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents a fixed URL model used in rapid product data transfer.
    /// </summary>
    public class FixedUrlModel : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the fixed URL.
        /// </summary>
        public int FixedUrlId { get; set; }

        /// <summary>
        /// Gets or sets the fixed URL.
        /// </summary>
        public string FixedUrl { get; set; }

        /// <summary>
        /// Gets or sets the ID of the site.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the page.
        /// </summary>
        public int PageId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the content type.
        /// </summary>
        public int ContentTypeId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the content.
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets or sets the query string.
        /// </summary>
        public string QueryString { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the fixed URL is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the fixed URL.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the fixed URL is included in the sitemap.
        /// </summary>
        public bool IncludeInSitemap { get; set; }
    }
}

using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents a legacy fixed URL model used in rapid product data transfer objects (DTOs).
    /// </summary>
    public class LegacyFixedUrlModel : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the legacy fixed URL.
        /// </summary>
        public int LegacyFixedUrlId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the associated fixed URL.
        /// </summary>
        public int FixedUrlId { get; set; }

        /// <summary>
        /// Gets or sets the legacy fixed URL.
        /// </summary>
        public string LegacyFixedUrl { get; set; }

        /// <summary>
        /// Gets or sets the query string.
        /// </summary>
        public string QueryString { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the legacy fixed URL is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the legacy fixed URL.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the modification date of the legacy fixed URL.
        /// </summary>
        public DateTime? Modified { get; set; }
    }
}

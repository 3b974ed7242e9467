using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents the location of a content within a rapid product.
    /// </summary>
    public class ContentLocationRapidModel : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the content location.
        /// </summary>
        public int ContentLocationId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the content type.
        /// </summary>
        public int ContentTypeId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the content.
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the location type.
        /// </summary>
        public int LocationTypeId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the location.
        /// </summary>
        public int LocationId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the content is excluded from the location.
        /// </summary>
        public bool Exclude { get; set; }

        /// <summary>
        /// Gets or sets the date and time when the content location was last modified.
        /// </summary>
        public DateTime? Modified { get; set; }

        /// <summary>
        /// Gets or sets the date and time when the content location was created.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the content location is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the ID of the site that the content location belongs to.
        /// </summary>
        public int SiteId { get; set; }
    }
}

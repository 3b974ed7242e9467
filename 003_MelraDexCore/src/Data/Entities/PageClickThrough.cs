using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a page click through instance.
    /// </summary>
    [Serializable]
    public class PageClickThrough : EntityBase
    {
        /// <summary>
        /// Gets or sets the site id.
        /// </summary>
        /// <value>The site id.</value>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the URL id.
        /// </summary>
        /// <value>The URL id.</value>
        public int UrlId { get; set; }

        /// <summary>
        /// Gets or sets the vendor id.
        /// </summary>
        /// <value>The vendor id.</value>
        public int VendorId { get; set; }

        /// <summary>
        /// Gets or sets the time-stamp.
        /// </summary>
        /// <value>The time-stamp.</value>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Address text kept beside its numeric form. Both are plain settable values.
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// Not nullable, so this defaults to 0 when it is not set.
        /// </summary>
        public long IPNumeric { get; set; }
    }
}

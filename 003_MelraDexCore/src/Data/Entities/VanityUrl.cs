using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Entity class encapsulating a Vanity URL database record.
    /// </summary>
    [Serializable]
    public class VanityUrl : EntityBase
    {
        /// <summary>
        /// Gets or sets the SiteId.
        /// </summary>
        /// <seealso cref="int"/>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the shortened url string.
        /// </summary>
        /// <seealso cref="string"/>
        public string ShortUrl { get; set; }

        /// <summary>
        /// Gets or sets the redirect url string.
        /// </summary>
        /// <seealso cref="string"/>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// Builds a <see cref="string"/> that represents the <see cref="VanityUrl"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="VanityUrl"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each field is appended after the base description on its own line.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nSiteId = {0}", this.SiteId);
            // ShortUrl is matched within SiteId, so the same short url can be used on different
            // sites.
            builder.AppendFormat("\nShortUrl = {0}", this.ShortUrl);
            builder.AppendFormat("\nRedirectUrl = {0}", this.RedirectUrl);
            return builder.ToString();
        }
    }
}

using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a Site Type object
    /// </summary>
    [Serializable]
    public class SiteType: EntityBase
    {
        /// <summary>
        /// Gets or sets the site type name
        /// </summary>
        public string SiteTypeName { get; set; }

        /// <summary>
        /// Builds a <see cref="string"/> that represents the <see cref="SiteType"/> object
        /// </summary>
        /// <returns>String that represents the <see cref="SiteType"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Only the name is appended after the base description.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nSiteTypeName = {0}", this.SiteTypeName);

            return builder.ToString();
        }
    }
}

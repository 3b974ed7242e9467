using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a subhome. A subhome is really a proxy for a category.
    /// Subhomes are categories that are further sub-grouped into different
    /// headers called subhome names. Subhomes are exposed in offering 
    /// structures that represent a header and splotches below that.
    /// Subhomes are the collection of Categories that are displayed in the 
    /// middle splotch of a header control in an alliance site.
    /// </summary>
    [Serializable]
    public class SubHome : EntityBase
    {
        /// <summary>
        /// Gets or sets the SiteId.
        /// </summary>
        /// <seealso cref="int"/>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the CategoryId.
        /// </summary>
        /// <seealso cref="int"/>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the SubHome name.
        /// </summary>
        /// <seealso cref="string"/>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the SubHome display name.
        /// </summary>
        /// <seealso cref="string"/>
        public String DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the SubHome order.
        /// </summary>
        /// <seealso cref="int"/>
        public int SubHomeOrder { get; set; }

        /// <summary>
        /// Builds and returns a <see cref="string"/> that represents the <see cref="SubHome"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="SubHome"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each field is appended after the base description on its own line.
            System.Text.StringBuilder builder = new System.Text.StringBuilder(base.ToString());
            builder.AppendFormat("\nSiteId = {0}", this.SiteId);
            builder.AppendFormat("\nCategoryId = {0}", this.CategoryId);
            // Name and SubHomeOrder are not included; only DisplayName is shown.
            builder.AppendFormat("\nDisplayName = {0}", this.DisplayName);
            return builder.ToString();
        }
    }
}

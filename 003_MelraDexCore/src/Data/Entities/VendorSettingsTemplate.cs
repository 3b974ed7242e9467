using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a Vendor Settings Template object
    /// </summary>
    [Serializable]
    public class VendorSettingsTemplate: EntityBase
    {
        /// <summary>
        /// Gets or sets the Vendor Id
        /// </summary>
        public int VendorId { get; set; }

        /// <summary>
        /// Gets or sets the Vendor Settings Template Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Vendor Settings Template sort order
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// Builds a <see cref="string"/> that represents the <see cref="VendorSettingsTemplate"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="VendorSettingsTemplate"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each field is appended after the base description on its own line.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nVendorId = {0}", this.VendorId);
            builder.AppendFormat("\nName = {0}", this.Name);
            // SortOrder sets the order of templates within one vendor.
            builder.AppendFormat("\nSortOrder = {0}", this.SortOrder);
            return builder.ToString();
        }
    }
}

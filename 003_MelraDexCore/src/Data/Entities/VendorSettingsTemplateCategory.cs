using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a Vendor Settings Template Category object
    /// </summary>
    [Serializable]
    public class VendorSettingsTemplateCategory : EntityBase
    {
        /// <summary>
        /// Gets or sets the parent VendorSettingsTemplateId
        /// </summary>
        public int VendorSettingsTemplateId { get; set; }

        /// <summary>
        /// Gets or sets the Category Id
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Builds a <see cref="string"/> that represents the <see cref="VendorSettingsTemplateCategory"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="VendorSettingsTemplateCategory"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each id is appended after the base description on its own line; a row links a
            // template to one category.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nVendorSettingsTemplateId = {0}", this.VendorSettingsTemplateId);
            builder.AppendFormat("\nCategoryId = {0}", this.CategoryId);
            return builder.ToString();
        }
    }
}

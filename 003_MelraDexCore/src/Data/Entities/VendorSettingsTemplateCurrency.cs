using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a Vendor Settings Template Currency object
    /// </summary>
    [Serializable]
    public class VendorSettingsTemplateCurrency: EntityBase
    {
        /// <summary>
        /// Gets or sets the parent VendorSettingsTemplateId
        /// </summary>
        public int VendorSettingsTemplateId { get; set; }

        /// <summary>
        /// Gets or sets the Vendor Settings Template Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Currency Id
        /// </summary>
        public int CurrencyId { get; set; }

        /// <summary>
        /// Builds a <see cref="string"/> that represents the <see cref="VendorSettingsTemplateCurrency"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="VendorSettingsTemplateCurrency"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each field is appended after the base description on its own line.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nVendorSettingsTemplateId = {0}", this.VendorSettingsTemplateId);
            // The label says template name, but the value printed is this record's own Name.
            builder.AppendFormat("\nVendorSettingsTemplateName = {0}", this.Name);
            builder.AppendFormat("\nCurrencyId = {0}", this.CurrencyId);
            return builder.ToString();
        }
    }
}

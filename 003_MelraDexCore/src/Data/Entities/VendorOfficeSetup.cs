using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="VendorOfficeSetup"/> entity.
    /// </summary>
    [Serializable]
    public class VendorOfficeSetup : EntityBase
    {
        /// <summary>
        /// Gets or sets the VendorId.
        /// </summary>
        /// <seealso cref="int"/>
        public int VendorId { get; set; }

        /// <summary>
        /// Gets or sets the ActionId.
        /// </summary>
        /// <seealso cref="int"/>
        public int ActionId { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <seealso cref="string"/>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the SiteId.
        /// </summary>
        /// <seealso cref="int"/>
        public int SiteId { get; set; }

        /// <summary>
        /// Builds a <see cref="string"/> that represents the <see cref="VendorOfficeSetup"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="VendorOfficeSetup"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each field is appended after the base description on its own line.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nVendorId = {0}", this.VendorId);
            // ActionId picks the action this office setup applies to for the vendor on this site.
            builder.AppendFormat("\nActionId = {0}", this.ActionId);
            builder.AppendFormat("\nDescription = {0}", this.Description);
            builder.AppendFormat("\nSiteId = {0}", this.SiteId);
            return builder.ToString();
        }
    }
}

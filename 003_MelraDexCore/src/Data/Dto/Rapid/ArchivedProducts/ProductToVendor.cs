using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents a mapping between a product and a vendor in the Rapid Archive.
    /// </summary>
    public class ProductToVendor : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the product-to-vendor mapping.
        /// </summary>
        public int ProductToVendorId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the product.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the vendor.
        /// </summary>
        public int VendorId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the vendor is a manufacturer.
        /// </summary>
        public bool IsManufacturer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the vendor is a seller.
        /// </summary>
        public bool IsSeller { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the "Get Quote" option.
        /// </summary>
        public bool ShowGetQuote { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the product-to-vendor mapping is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the product-to-vendor mapping.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the lead is enabled for the product-to-vendor mapping.
        /// </summary>
        public bool LeadEnabled { get; set; }
    }
}

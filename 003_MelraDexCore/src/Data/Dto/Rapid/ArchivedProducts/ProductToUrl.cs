using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents a DTO (Data Transfer Object) for mapping a product to a URL in the rapid product archive.
    /// </summary>
    public class ProductToUrl : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the product-to-URL mapping.
        /// </summary>
        public int ProductToUrlId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the product.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the URL.
        /// </summary>
        public int UrlId { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating whether the product is enabled for country 1.
        /// </summary>
        public long CountryFlag1 { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating whether the product is enabled for country 2.
        /// </summary>
        public long CountryFlag2 { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating whether the product is enabled for country 3.
        /// </summary>
        public long CountryFlag3 { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating whether the product is enabled for country 4.
        /// </summary>
        public long CountryFlag4 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the product-to-URL mapping is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the product-to-URL mapping.
        /// </summary>
        public DateTime? Created { get; set; }
    }
}

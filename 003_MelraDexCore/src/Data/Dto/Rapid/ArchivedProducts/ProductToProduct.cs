using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents a product to product relationship.
    /// </summary>
    public class ProductToProduct : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the parent product.
        /// </summary>
        public int ParentProductId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the product.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the product-to-product relationship is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the date and time when the product-to-product relationship was created.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the sort order of the product-to-product relationship.
        /// </summary>
        public int SortOrder { get; set; }
    }
}

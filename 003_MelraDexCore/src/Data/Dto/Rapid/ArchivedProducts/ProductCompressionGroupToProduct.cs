using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents the relationship between a product and a product compression group.
    /// </summary>
    public class ProductCompressionGroupToProduct : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the unique identifier of the ProductCompressionGroupToProduct entity.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the ID of the product compression group.
        /// </summary>
        public int ProductCompressionGroupId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the product.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the product compression group is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the date when the product compression group was created.
        /// </summary>
        public DateTime? Created { get; set; }
    }
}

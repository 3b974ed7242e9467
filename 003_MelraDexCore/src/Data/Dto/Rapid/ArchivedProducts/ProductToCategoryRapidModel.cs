using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents the data transfer object (DTO) for a product to category rapid model.
    /// </summary>
    public class ProductToCategoryRapidModel : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the category.
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the name of the category.
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// Gets or sets the ID of the product.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the product is enabled in the category.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the product in the category.
        /// </summary>
        public DateTime? Created { get; set; }
    }
}

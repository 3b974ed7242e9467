using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents a product to search option entity.
    /// This class is used for data transfer and archiving purposes.
    /// </summary>
    public class ProductToSearchOption : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the product.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the search option.
        /// </summary>
        public int SearchOptionId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the search group this option belongs to.
        /// </summary>
        public int SearchGroupId { get; set; }

        /// <summary>
        /// Gets or sets the name of the search option.
        /// </summary>
        public string SearchOptionName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the product-to-search option association is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the date and time when the product-to-search option association was created.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the date and time when the product-to-search option association was last modified.
        /// </summary>
        public DateTime? Modified { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the product-to-search option association is locked.
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// Gets or sets the ID of the product-to-search option association.
        /// </summary>
        public long? ProductToSearchOptionId { get; set; }
    }
}

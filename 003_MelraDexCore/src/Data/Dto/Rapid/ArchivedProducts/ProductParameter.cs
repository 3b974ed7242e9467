using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// This is a data transfer object (DTO) class which represents a product parameter.
    /// </summary>
    public class ProductParameter : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the product.
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the parameter type.
        /// </summary>
        public int ParameterTypeId { get; set; }

        /// <summary>
        /// Gets or sets the value of the product parameter.
        /// </summary>
        public string ProductParameterValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the product parameter is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the date when the product parameter was created.
        /// </summary>
        public DateTime? Created { get; set; }
    }
}

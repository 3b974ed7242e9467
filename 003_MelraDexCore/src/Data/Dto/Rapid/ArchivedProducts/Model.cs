using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents a model in the rapid product archive DTO.
    /// </summary>
    public class Model : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the model.
        /// </summary>
        public int ModelId { get; set; }

        /// <summary>
        /// Gets or sets the name of the model.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the ID of the product associated with the model.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the model is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the model.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the display order of the model.
        /// </summary>
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets the catalog number of the model.
        /// </summary>
        public string CatalogNumber { get; set; }
    }
}

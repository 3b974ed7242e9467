using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// This is a DTO (Data Transfer Object) class for the Specification entity in the Rapid archived products.
    /// </summary>
    public class SpecificationModel : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the specification.
        /// </summary>
        public int SpecificationId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the content associated with the specification.
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the specification type.
        /// </summary>
        public int SpecTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the specification type.
        /// </summary>
        public string SpecTypeName { get; set; }

        /// <summary>
        /// Gets or sets the specification details.
        /// </summary>
        public string Specification { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the specification is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the specification.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the ID of the content type associated with the specification.
        /// </summary>
        public int ContentTypeId { get; set; }

        /// <summary>
        /// Gets or sets the display options of the specification.
        /// </summary>
        public long DisplayOptions { get; set; }

        /// <summary>
        /// Gets or sets the sort order of the specification.
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// Gets or sets the modification date of the specification.
        /// </summary>
        public DateTime? Modified { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents a data transfer object (DTO) for the ProductToVendorToPrice entity.
    /// </summary>
    public class ProductToVendorToPrice : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ProductVendorPriceId.
        /// </summary>
        public int ProductVendorPriceId { get; set; }

        /// <summary>
        /// Gets or sets the ProductToVendorId.
        /// </summary>
        public int ProductToVendorId { get; set; }

        /// <summary>
        /// Gets or sets the CurrencyId.
        /// </summary>
        public long CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the Price.
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the CountryFlag1.
        /// </summary>
        public long CountryFlag1 { get; set; }

        /// <summary>
        /// Gets or sets the CountryFlag2.
        /// </summary>
        public long CountryFlag2 { get; set; }

        /// <summary>
        /// Gets or sets the CountryFlag3.
        /// </summary>
        public long CountryFlag3 { get; set; }

        /// <summary>
        /// Gets or sets the CountryFlag4.
        /// </summary>
        public long CountryFlag4 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the record is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the record.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the list of LocationModel objects associated with the record.
        /// </summary>
        public List<LocationModel> Locations { get; set; }
    }
}

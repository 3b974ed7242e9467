using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents the summary of a sponsored product bulk update.
    /// </summary>
    public class SponsoredProductBulkUpdateSummery
    {
        /// <summary>
        /// These counters are summary output of a bulk update and have no id or persistence of
        /// their own.
        /// </summary>
        public Int32 NumberOfProducts { get; set; }
        public Int32 ProductsFound { get; set; }
        public Int32 CurrentlyFeatured { get; set; }
        public Int32 DisabledProducts { get; set; }
        /// <summary>
        /// Internal duplicates are counted separately from external duplicates, so the two counts
        /// must not be added into one.
        /// </summary>
        public Int32 InternalDuplicates { get; set; }
        public Int32 ExternalDuplicates { get; set; }
    }

	/// <summary>
	/// Entity that represents a Sponsored Product item.
	/// </summary>
	[Serializable]
	public class SponsoredProduct : EntityBase
	{
		/// <summary>
		/// Gets or sets the source file for this sponsored product item.
		/// </summary>
		public string SourceFileName { get; set; }

		/// <summary>
		/// Gets or sets the Product Id.
		/// </summary>
		public Int32 ProductId { get; set; }

		/// <summary>
		/// Gets or sets the catalog number.
		/// </summary>
		public string CatalogNumber { get; set; }

		/// <summary>
		/// Gets or sets the featured status for the product.
		/// </summary>
		public Int32 FeaturedStatus { get; set; }

		/// <summary>
		/// Gets or sets the search rank for the product.
		/// </summary>
		public Double SearchRank { get; set; }

        /// <summary>
        /// Gets or sets the start date for the products featuring
        /// </summary>
        public DateTime StartDate { get; set; }
        
        /// <summary>
        /// Gets or sets the end date for the products featuring
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets the vendor Id for the product
        /// </summary>
        public Int32 VendorId { get; set; }

        /// <summary>
        /// Gets or sets the process msg
        /// </summary>
        public String ProcessStatus { get; set; }
	}
}

using System;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Represents a Price for a Vendor/Product
	/// This is different from other entities in that it doesn't 
	/// maintain its own synthetic key.
    /// <remarks>
    /// Backing Table: pro_ProductVendorPrice
    /// </remarks>
	/// </summary>
	[Serializable]
	public class ProductVendorPrice : EntityBase
	{
		/// <summary>
		/// Gets or sets the unique identifier for the associated product vendor.
		/// </summary>
		/// <seealso cref="int"/>
		public int ProductVendorId { get; set; }

		/// <summary>
		/// Gets or sets the id for the associated currency.
		/// </summary>
		public int CurrencyId { get; set; }

		/// <summary>
		/// Gets or sets the price.
		/// </summary>
		public Decimal Price { get; set; }

		/// <summary>
		/// Various country flags.
		/// CountryFlagX shold be equal to the previous value << 1
		/// </summary>
		public Int64 CountryFlag1 { get; set; }
		/// <summary>
		/// These blocks follow the same layout as GeoLocation's country blocks, limiting the
		/// countries where this price applies.
		/// </summary>
		public Int64 CountryFlag2 { get; set; }
		public Int64 CountryFlag3 { get; set; }
		/// <summary>
		/// There is no state block here, so a price cannot be limited to a single state.
		/// </summary>
		public Int64 CountryFlag4 { get; set; }
	}
}

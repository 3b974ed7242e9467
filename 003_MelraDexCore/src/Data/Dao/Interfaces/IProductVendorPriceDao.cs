using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Caching;
using System;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on ProductVendorPrice types within the data access layer
	/// </summary>
	public interface IProductVendorPriceDao : IDao<ProductVendorPrice>
	{
		/// <summary>
		/// Returns the prices stored against one product vendor; the other overloads take comma
		/// delimited id lists instead.
		/// </summary>
		ProductVendorPriceCollection GetProductVendorPrices(int productVendorId);
		/// <summary>
		/// The flag passed here is saved with the price, so the same save can either mark the
		/// content as modified or leave it unmarked.
		/// </summary>
		void     SaveWithContentModifiedStatus(ProductVendorPrice productVendorPrice, bool contentModified);
	
		/// <summary>
		/// Return all prices for Requested vendor.
		/// </summary>
		/// <param name="productVendorIds">Comma delimited ProductVendorIds</param>
		/// <returns>ProductVendorPriceCollection</returns>
		ProductVendorPriceCollection GetProductVendorPrices(string productVendorIds,GeoLocation location);

		/// <summary>
		/// Marked NoCache so this delete is never answered from the cache layer.
		/// </summary>
		[NoCache]
		void DeleteProductVendorPriceBySiteIdList(int siteId);
		
		/// <summary>
		/// Marked NoCache like the site-wide delete; removes every price of a single product
		/// vendor.
		/// </summary>
		[NoCache]
		void DeleteProductVendorPriceByProductVendorId(int productVendorId);

        /// <summary>
        /// Return all prices for Requested vendor.
        /// </summary>
        /// <param name="productVendorIds">Comma delimited ProductVendorIds</param>
        /// <returns>ProductVendorPriceCollection</returns>
        System.Collections.Generic.Dictionary<int, ProductVendorPriceCollection> GetProductVendorPrices(string productVendorIds);

        /// <summary>
        /// The product ids go in as one comma delimited string and the result comes back as a
        /// dictionary keyed by int.
        /// </summary>
        System.Collections.Generic.Dictionary<int, ProductVendorPriceCollection> GetProductVendorPriceCollectionByProductIdList(string productIds);

        /// <summary>
        /// The run date is nullable, so a caller may pass null when no previous run date is known.
        /// </summary>
        void UpdateProductContentModified(System.DateTime? taskLastRunDate);

        /// <summary>
        /// Takes the whole price entity rather than an id.
        /// </summary>
        void RestoreProductVendorPrice(ProductVendorPrice productVendorPrice);
	}
}

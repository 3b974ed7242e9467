/*
 * Reads and deletes product compression groups: per product, per site with paging, by search text,
 * by parent product, or from a string of group ids. It also returns group information keyed by
 * product for a GeoLocation, optionally within one category.
 */
using System.Collections.Generic;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductCompressionGroupDao : IDao<Entities.ProductCompressionGroup>
	{
		/// <summary>
		/// Gets the compression group.
		/// </summary>
		/// <param name="productIds">The product ids.</param>
		/// <returns>Dictionary of Product as key and CompressionGroupCollection as Value</returns>
		Dictionary<int, ProductCompressionGroupInformationCollection> GetProductCompressionGroups(string productIds, GeoLocation location);
		Dictionary<int, ProductCompressionGroupInformationCollection> GetProductCompressionGroupsForCategory(string productIds, int categoryId, GeoLocation location);
        /// <summary>
        /// These int-only overloads differ only in argument count, so (siteId, pageSize, pageIndex)
        /// and (parentProductId, siteId) still compile with swapped arguments; keep the declared
        /// order.
        /// </summary>
        ProductCompressionGroupCollection GetProductCompressionGroups(int siteId, int pageSize, int pageIndex);
		ProductCompressionGroupCollection GetProductCompressionGroups(string searchText, int siteId, int limit);
		ProductCompressionGroupCollection GetProductCompressionGroups(int parentProductId, int siteId);

	    ProductCompressionGroupCollection GetProductCompressionGroups(int _productID);
		void DeleteCompressionGroupBySiteId(int siteId);

		ProductCompressionGroupCollection GetProductCompressionGroupsBySiteId(int siteId);

		/// <summary>
		/// childProductIds is passed as one string, like the other id lists in this interface.
		/// </summary>
		CompressionGroupInformationCollection GetCompressionGroupInformation(int categoryId, int productId, string childProductIds);

		ProductCompressionGroupCollection GetProductCompressionGroups(string compressionGroupIds);
	}
}

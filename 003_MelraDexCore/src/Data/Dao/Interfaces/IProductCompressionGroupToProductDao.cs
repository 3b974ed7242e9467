using System;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data access for the links that put products into compression groups.
	/// </summary>
	public interface IProductCompressionGroupToProductDao : IDao<Entities.ProductCompressionGroupToProduct>
	{
		/// <summary>
		/// Gets the grouped products by product compression group id product id.
		/// </summary>
		/// <param name="productCompressionGroupId">The product compression group id.</param>
		/// <param name="productId">The product id.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="siteId">The site id.</param>
		/// <returns></returns>
		ProductCompressionGroupToProductCollection GetGroupedProductsByProductCompressionGroupIdProductId(int? productCompressionGroupId, int? productId, int pageIndex, int pageSize, int siteId);

		/// <summary>
		/// Removes every group-to-product link of a site.
		/// </summary>
		void DeleteCompressionGroupToProductBySiteId(int siteId);
		/// <summary>
		/// Assigns the default group to each product in the collection; the int overload does the
		/// same for one product.
		/// </summary>
		void AssignDefaultCompressionGroupToProduct(ProductCollection _productCollection);
		void DeleteProductFromCompressionGroup(int _productID, int _compressionGroupID);
		ProductCompressionGroupToProduct GetProductCompressionGroupToProduct(int _groupToProductID);
		void AssignDefaultCompressionGroupToProduct(int _productID);
		void UpdateProductContentModified(DateTime? taskLastRunDate);
	}
}

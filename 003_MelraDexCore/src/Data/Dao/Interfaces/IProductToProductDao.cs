/*
 * Reads product-to-product links for one product, the parent associations of one product, or many
 * parents at once from an id string, and deletes the links of a site.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductToProductDao : IDao<Entities.ProductToProduct>
	{
		ProductToProductCollection GetProductToProductByProductId(int productId);
		[NoCache]
		void DeleteProductToProductBySiteIdList(int siteId);
		ProductToProductCollection GetParentProductAssociations(int productId);
		/// <summary>
		/// One call serves many parent ids and returns a dictionary of collections under int keys.
		/// </summary>
		Dictionary<int, ProductToProductCollection> GetProductToProducts(string parentProductIds);
		void UpdateProductContentModified(DateTime? taskLastRunDate);
	}
}

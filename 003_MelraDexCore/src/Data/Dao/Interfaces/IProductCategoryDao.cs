/*
 * Stores and reads the links between products and categories, by product, by category or by both
 * ids. The two deletes carry ClearCache(false), and so does the save that takes an explicit
 * content-modified flag, which marks all three as writes for the caching layer.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductCategoryDao : IDao<Entities.ProductCategory>
	{
		Entities.ProductCategory GetByProductIdAndCategoryId(int productId, int categoryId);

		[ClearCache(false)]
		void SaveWithContentModifiedStatus(ProductCategory productToCategory, bool contentModified);

		[ClearCache(false)]
		void DeleteProductCategoryByCategoryId(int categoryId);

		[ClearCache(false)]
		void DeleteProductCategoryListBySiteId(int siteId);

		Collections.ProductCategoryCollection GetProductCategories(int categoryId);

		Collections.ProductCategoryCollection GetProductCategoriesForProduct(int productId);

		/// <summary>
		/// Takes the product ids as one string and returns a dictionary of collections under int
		/// keys, so one call can serve many products.
		/// </summary>
		Dictionary<int, ProductCategoryCollection> GetProductCategoriesForProducts(string productIds);

		Collections.ProductCategoryCollection GetProductCategoriesWithEnabledCategoriesForProduct(int productId);

		void UpdateProductContentModified(DateTime? taskLastRunDate);

		/// <summary>
		/// Has the same parameters and return type as GetByProductIdAndCategoryId, so check which
		/// one existing callers use before changing either.
		/// </summary>
		Entities.ProductCategory GetProductCategoryByProductIdAndCategoryId(int productId, int categoryId);
	}
}

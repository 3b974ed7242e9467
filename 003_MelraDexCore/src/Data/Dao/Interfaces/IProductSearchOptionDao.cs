/*
 * Stores and reads the links between products and search options, by product, by product and
 * option together, or by search group within a category. Both deletes carry ClearCache(false), and
 * the save takes an explicit content-modified flag.
 */
using System;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductSearchOptionDao : IDao<Entities.ProductSearchOption>
	{
		[ClearCache(false)]
		void DeleteProductSearchOptionsByProductId(int productId);

		void SaveWithContentModifiedStatus(ProductSearchOption productSearchOption, bool contentModified);
		[ClearCache(false)]
		void DeleteProductSearchOptionsBySiteId(int siteId);
		ProductSearchOptionCollection GetProductSearchOptionsByProductId(int productId);
		ProductSearchOptionCollection GetProductSearchOptionsByCategorySearchGroupId(int searchGroupId, int categoryId);
		/// <summary>
		/// Returns a bool, not a number; optionCount is an input passed along with the option id
		/// string and the category.
		/// </summary>
		bool GetProductCountBySearchOptionIdsAndCategoryId(int categoryId, string searchOptionIds, int optionCount);
		void UpdateProductContentModified(DateTime? taskLastRunDate);
		Entities.ProductSearchOption GetProductSearchOptionByProductIdAndSearchOptionId(int productId, int searchOptionId);
	}
}

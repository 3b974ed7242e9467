/*
 * Reads product parameters per product, for a string of product ids, or as one ParameterType of a
 * product. It also deletes them per site, with ClearCache(false), and sets one value in bulk.
 */
using System;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductParameterDao : IDao<ProductParameter>
	{
		ProductParameterCollection GetProductParametersByProductId(int productId);
		[ClearCache(false)]
		void DeleteProductParameterListBySiteId(int siteId);
		ProductParameter GetProductParameter(int productId, ParameterType parameterType);

		ProductParameterCollection GetProductParameters(string productIds);

		/// <summary>
		/// Writes one value for one ParameterType across the products named in the id string, in a
		/// single call.
		/// </summary>
		void UpdateProductParamterValueByParameterTypeProductIdList(ParameterType parameterType, string productIdList, string value);
		void UpdateProductContentModified(DateTime? taskLastRunDate);
	}
}

/*
 * Reads per-site product completeness records, which can be filtered by ContentType, paged, or
 * found by search text. It also deletes the records of a whole site and reports whether
 * completeness factors changed since a given time.
 */
using System;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductCompletenessDao : IDao<Entities.ProductCompleteness>
	{
		[ClearCache(false)]
		void DeleteProductCompletenessBySiteId(int siteId);
		ProductCompletenessCollection GetProductCompleteness(int siteId);
		ProductCompletenessCollection GetProductCompleteness(int siteId, ContentType contentType);
		ProductCompletenessCollection GetProductCompleteness(int siteId, int pageSize, int pageIndex);
		ProductCompletenessCollection GetProductCompleteness(int siteId, ContentType contentType, int pageSize, int pageIndex);
		/// <summary>
		/// contentType is nullable here, unlike in the other overloads, so this is the only read
		/// that accepts null for it.
		/// </summary>
		ProductCompletenessCollection SearchProductCompleteness(int siteId, ContentType? contentType, string searchText, int pageSize, int pageIndex);
		ProductCompleteness GetProductCompleteness(int siteId, ContentType contentType, int contentPropertyId);
		/// <summary>
		/// Returns only a bool, so a caller learns whether anything changed since modifiedSince but
		/// not which factors changed.
		/// </summary>
		bool ProductCompletenessFactorsModified(int siteId, DateTime modifiedSince);
	}
}

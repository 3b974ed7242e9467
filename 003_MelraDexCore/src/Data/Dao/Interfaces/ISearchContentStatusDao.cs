/*
 * Declares SearchContentStatus data access. Lookups and single deletes are keyed on a site, a
 * ContentType and a content id. There are per-type batched queries for deleted or disabled
 * content, plus batched deletes and updates that report an int.
 */
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using System;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on SearchContentStatus types within the data access layer
	/// </summary>
	public interface ISearchContentStatusDao : IDao<SearchContentStatus>
	{
		SearchContentStatus GetSearchContentStatus(int siteId, ContentType contentType, int contentId);

		void DeleteSearchContentStatuses(int siteId);

		void DeleteSearchContentStatus(int siteId, ContentType contentType, int contentId);

		SearchContentStatusCollection GetDeletedOrDisabledArticleSearchContents(int siteId, int batchSize);

		SearchContentStatusCollection GetDeletedOrDisabledVendorSearchContents(int siteId, int batchSize);

		/// <summary>
		/// Unlike the article, vendor and forum thread queries, this one also takes a
		/// lastSuccessfulRunDate.
		/// </summary>
		SearchContentStatusCollection GetDeletedOrDisabledProductSearchContents(int siteId, int batchSize, DateTime lastSuccessfulRunDate);

		SearchContentStatusCollection GetDeletedOrDisabledForumThreadSearchContents(int siteId, int batchSize);

		/// <summary>
		/// WARNING: This method removes ALL search content status records.
		/// </summary>
		void TruncateSearchContentStatus();

		/// <summary>
		/// Returns an int, as do the two batch updates below, while the other deletes here return
		/// nothing.
		/// </summary>
		int DeleteSearchContentStatusesBatchWise(int siteId, int batchSize, ContentType contentType);

		int UpdateSearchContentStatusUnIndexedDisabledProducts(int siteId, int batchSize);

		int UpdateSearchContentStatusUnIndexedDisabledArticles(int siteId, int batchSize);
	}
}

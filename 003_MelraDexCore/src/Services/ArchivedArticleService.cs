/*
 * A thin service over the archived-article DAO: each method creates a fresh IArchivedArticleDao
 * from DaoFactory and forwards its arguments to it. The paging query first turns a page number
 * into an inclusive row range.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services.Interfaces;

namespace MelraDex.Core.Services
{
	public class ArchivedArticleService : ServiceBase, IArchivedArticleService
	{
		public ArchivedArticle GetArchivedArticle(int id)
		{
			return DaoFactory.CreateDao<IArchivedArticleDao>().GetById(id);
		}

		public void SaveArchivedArticle(ArchivedArticle archivedArticle)
		{
			DaoFactory.CreateDao<IArchivedArticleDao>().Save(archivedArticle);
		}

		public ArchivedArticle GetArchivedArticleByArticleId(int articleId)
		{
			return DaoFactory.CreateDao<IArchivedArticleDao>().GetArchivedArticleByArticleId(articleId);
		}

		public ArchivedArticleCollection GetArchivedArticles(int siteId, int? articleTypeId, string title, string author, int pageNumber, int pageSize)
		{
			int rowFrom = 1;
			int rowTo = pageSize;

			// Pages are 1-based and map to an inclusive row range. Page 3 of size 10 gives rows 21
			// to 30, while page 1, 0 or a negative number keeps rows 1 to pageSize.
			if (pageNumber > 1)
			{
				rowFrom = (((pageNumber - 1) * pageSize) + 1);
				rowTo = (pageNumber * pageSize);
			}

			return DaoFactory.CreateDao<IArchivedArticleDao>().GetArchivedArticles(siteId, articleTypeId, title, author, rowFrom, rowTo);
		}

		/// <summary>
		/// batchSize goes straight to the DAO, and this service applies no limit or check of its
		/// own.
		/// </summary>
		public List<int> GetRestoreArticleIds(int batchSize)
		{
			return DaoFactory.CreateDao<IArchivedArticleDao>().GetRestoreArticleIds(batchSize);
		}

		public void RemoveRestoredArticle(int id)
		{
			DaoFactory.CreateDao<IArchivedArticleDao>().RemoveRestoredArticle(id);
		}

		public void UpdateArchivedArticleRestoreErrorStatusByArticleId(int articleId, bool isRestoreError)
		{
			DaoFactory.CreateDao<IArchivedArticleDao>().UpdateArchivedArticleRestoreErrorStatusByArticleId(articleId, isRestoreError);
		}
	}
}

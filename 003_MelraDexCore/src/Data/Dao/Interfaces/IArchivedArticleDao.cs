/*
 * Supports the restore side of article archiving: it fetches a batch of ids, removes restored
 * entries, flags restore errors per article and pages through archived articles.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IArchivedArticleDao : IDao<ArchivedArticle>
    {
        List<int> GetRestoreArticleIds(int batchSize);

        void RemoveRestoredArticle(int id);

        ArchivedArticle GetArchivedArticleByArticleId(int articleId);

        /// <summary>
        /// pageStart and pageEnd select the page; articleTypeId is the only nullable filter.
        /// </summary>
        ArchivedArticleCollection GetArchivedArticles(int siteId,int? articleTypeId, string title,
            string author, int pageStart, int pageEnd);

        void UpdateArchivedArticleRestoreErrorStatusByArticleId(int articleId, bool isRestoreError);
    }
}

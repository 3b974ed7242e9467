/*
 * Declares the archived-article contract: lookup, paged search, saving, and a restore cycle of
 * batched ids, removal and error flags.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services.Interfaces
{
    public interface IArchivedArticleService
    {
        ArchivedArticle GetArchivedArticle(int id);
        void SaveArchivedArticle(ArchivedArticle archivedArticle);
        /// <summary>
        /// Keyed by articleId rather than the plain id GetArchivedArticle takes, so callers holding
        /// an article's own id use this one.
        /// </summary>
        ArchivedArticle GetArchivedArticleByArticleId(int articleId);
        ArchivedArticleCollection GetArchivedArticles(int siteId, int? articleTypeId, string title, string author,
                                                      int pageNumber, int pageSize);
        List<int> GetRestoreArticleIds(int batchSize);       
        void RemoveRestoredArticle(int id);
        void UpdateArchivedArticleRestoreErrorStatusByArticleId(int articleId, bool isRestoreError);
    }
}

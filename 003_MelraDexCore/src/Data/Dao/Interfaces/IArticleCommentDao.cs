/*
 * Reads article comments by article with paging, by date range or as a node collection per article
 * and optional section, counts comments for several articles at once, and deletes them by article,
 * site or public user.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IArticleCommentDao : IDao<ArticleComment>
    {
        /// <summary>
        /// The row indexes select the page and both dates are nullable.
        /// </summary>
        ArticleCommentCollection GetArticleComments(int articleId, int startRowIndex, int endRowIndex, DateTime? startDate, DateTime? endDate);

        ArticleCommentCollection GetArticleCommentByDate(DateTime? startDate, DateTime? endDate);

        ArticleCommentNodeCollection GetArticleCommentNodeCollection(int articleId, int? articleSectionId);

        void DeleteByArticleId(int articleId);

        void DeleteArticleComment(int siteId);

        void DeleteArticleCommentsByPublicUserId(int publicUserId);

        /// <summary>
        /// Article ids arrive packed in one string, and the counts come back as an int-to-int
        /// dictionary.
        /// </summary>
        Dictionary<int, int> GetCommentCountByArticleIds(string articleIds);
    }
}

/*
 * Manages article-to-author links: it reads them by article, by author or by the pair, and deletes
 * them per article or per site.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IArticleAuthorDao : IDao<ArticleAuthor>
    {
        void DeleteArticleToAuthorByArticleId(int articleId);

        /// <summary>
        /// Takes a site id, not an article id, unlike DeleteArticleToAuthorByArticleId.
        /// </summary>
        void DeleteArticleToAuthor( int siteId);

        ArticleAuthor GetArticleAuthor(int articleId, int authorId);

        ArticleAuthorCollection GetArticleAuthors(int articleId);

        ArticleAuthorCollection GetArticleAuthorsByAuthorId(int authorId);
    }
}

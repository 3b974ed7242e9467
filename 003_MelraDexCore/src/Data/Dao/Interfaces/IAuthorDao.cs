/*
 * Reads authors by article, by site in full or paged, by id or name search, or by email, returns
 * author information for articles given as an id string, and deletes a site's authors.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IAuthorDao : IDao<Author>
    {
        AuthorCollection GetAuthorsByArticle(int articleId);

        AuthorCollection GetAuthors(int siteId);

        void DeleteAuthors(int siteId);

        AuthorCollection GetAuthors(int siteId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// authorId is nullable, the names are plain strings, and the row indexes select the page.
        /// </summary>
        AuthorCollection GetAuthorsByAuthorIdOrFirstNameOrLastName(int siteId, int? authorId,
            string firstName, string lastName,int startRowIndex, int endRowIndex);

        AuthorInformationCollection GetAuthorInformation(string articleIds);

        AuthorCollection GetAuthors(string email);
    }
}

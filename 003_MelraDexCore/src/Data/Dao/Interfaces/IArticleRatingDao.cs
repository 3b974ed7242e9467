/*
 * Reads an article's average rating or one user's rating, with an optional section id for each,
 * and deletes ratings by article, site or public user.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IArticleRatingDao: IDao<ArticleRating>
    {
        AverageArticleRating GetArticleRating(int articleId, int? articleSectionId);

        ArticleRating GetArticleRatingByUserId(int articleId, int userId, int? articleSectionId);

        void DeleteByArticleId(int articleId);

        void DeleteArticleRating(int siteId);

        void DeleteArticleRatingsByPublicUserId(int publicUserId);
    }
} 

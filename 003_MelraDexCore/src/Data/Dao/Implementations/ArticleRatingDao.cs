using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Data access object for Article Rating operations.
    /// </summary>
    public sealed class ArticleRatingDao : BaseDao<ArticleRating>, IArticleRatingDao
    {
        /// <summary>
        /// Gets the insert stored procedure name.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleRating"; }
        }

        /// <summary>
        /// Gets the select stored procedure name.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetArticleRatingDetail"; }
        }

        /// <summary>
        /// Gets the update stored procedure name.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleRating"; }
        }

        /// <summary>
        /// Gets the delete stored procedure name.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleRating"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleRating entity)
        {
            // Shared columns come from the base class; the fields below are the rating-specific
            // ones.
            base.PopulateEntityFromReader(reader, entity);

            entity.ArticleId = reader.GetInt32("article_id");
            // Section and user are nullable, so a rating may apply to the whole article and may
            // come from a reader with no user id.
            entity.ArticleSectionId = reader.GetNullableInt32("article_section_id");
            entity.Rating = reader.GetInt32("rating");
            entity.UserId = reader.GetNullableInt32("user_id");
            entity.Nickname = reader.GetString("nick_name");
            entity.Email = reader.GetString("email_address");
            entity.IP = reader.GetString("ip");
            // The numeric IP is read as a 64-bit value and may be null while the text IP is still
            // present.
            entity.IPNumeric = reader.GetNullableInt64("ip_numeric");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The database.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ArticleRating entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "articleId", DbType.Int32, entity.ArticleId);
            // A null section id is passed through as is, so the procedure decides how a missing
            // section is stored.
            db.AddInParameter(command, "articleSectionId", DbType.Int32, entity.ArticleSectionId);
            db.AddInParameter(command, "rating", DbType.Int32, entity.Rating);
            db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);
            db.AddInParameter(command, "nickname", DbType.String, entity.Nickname);
            db.AddInParameter(command, "email", DbType.String, entity.Email);
            db.AddInParameter(command, "ip", DbType.String, entity.IP);
            db.AddInParameter(command, "ipNumeric", DbType.Int64, entity.IPNumeric);
        }

        /// <summary>
        /// Gets the article rating.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="articleSectionId">The article section id.</param>
        /// <returns></returns>
        public AverageArticleRating GetArticleRating(int articleId, int? articleSectionId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicArticle_GetArticleRating");
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);
            db.AddInParameter(command, "articleSectionId", DbType.Int32, articleSectionId);

            // Both start at zero so that an article with no ratings, where no row comes back,
            // reports a count and average of 0.
            int? rating = 0;
            int? count = 0;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is read; the procedure is expected to return a single
                // aggregate row.
                if (reader.Read())
                {
                    // Either column can be null even when a row exists, for example when no
                    // ratings match.
                    rating = reader.GetNullableInt32("rating");
                    count = reader.GetNullableInt32("count");
                }
            }

            AverageArticleRating averageRating = new AverageArticleRating();
            // Null values fall back to 0, so callers always receive an object and never need a
            // null check.
            averageRating.Count = count.GetValueOrDefault();
            averageRating.Rating = rating.GetValueOrDefault();

            return averageRating;
        }

        /// <summary>
        /// Gets the article rating by user id.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="articleSectionId">The article section id.</param>
        /// <returns></returns>
        public ArticleRating GetArticleRatingByUserId(int articleId, int userId, int? articleSectionId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicArticle_GetArticleRatingByUserId");
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);
            db.AddInParameter(command, "userId", DbType.Int32, userId);
            db.AddInParameter(command, "articleSectionId", DbType.Int32, articleSectionId);

            // Stays null when the user has not rated this article or section, which callers can
            // use to test for an existing rating.
            ArticleRating instance = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Every row overwrites the previous one, so if several rows come back the last one
                // wins.
                while (reader.Read())
                {
                    instance = new ArticleRating();
                    PopulateEntityFromReader(reader, instance);
                }
            }

            return instance;
        }

        /// <summary>
        /// Deletes the by article id.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        public void DeleteByArticleId(int articleId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_DeleteArticleRatingByArticleId");
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the article rating.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteArticleRating(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Removes all ratings for the given site in a single procedure call.
            DbCommand command = db.GetStoredProcCommand("adminArticle_DeleteArticleRatingBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the article rating by public user id.
        /// </summary>
        /// <param name="publicUserId">The public user id.</param>
        public void DeleteArticleRatingsByPublicUserId(int publicUserId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Removes all ratings made by one public user, for example when that user is deleted.
            DbCommand command = db.GetStoredProcCommand("adminArticle_DeleteArticleRatingByPublicUserIdList");
            db.AddInParameter(command, "publicUserId", DbType.Int32, publicUserId);
            db.ExecuteNonQuery(command);
        }
    }
}

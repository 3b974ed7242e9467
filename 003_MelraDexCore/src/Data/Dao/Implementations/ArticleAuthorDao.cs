/*
 * Maps the link rows between articles and authors to ArticleAuthor entities and back, on top of
 * BaseDao. The four overridden procedure-name properties and the two Populate overrides give
 * BaseDao the names and the column-to-property mapping for its own operations. The public methods
 * build their own stored-procedure commands, each against a database obtained from DatabaseFactory
 * on that call. Every read path here reuses PopulateEntityFromReader, so renaming a column there
 * changes the single lookup and both list queries together.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ArticleAuthorDao : BaseDao<ArticleAuthor>, IArticleAuthorDao
    {
        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleToAuthor"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleToAuthor"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetArticleToAuthorDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleToAuthor"; }
        }

        /// <summary>
        /// The base class fills its shared columns first, then the four link columns are added.
        /// Every procedure whose rows pass through here, including the list procedures below, must
        /// return article_id, author_id, gift_card_id and verified.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleAuthor entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.ArticleId = reader.GetInt32("article_id");
            entity.AuthorId = reader.GetInt32("author_id");
            entity.GiftCardId = reader.GetString("gift_card_id");
            entity.Verified = reader.GetBoolean("verified");
        }

        /// <summary>
        /// The link's values are appended after the base parameters. Their names must match the
        /// parameters declared by the insert and update procedures that BaseDao runs with this
        /// command.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ArticleAuthor entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "articleId", DbType.String, entity.ArticleId);
            db.AddInParameter(command, "authorId", DbType.String, entity.AuthorId);
            db.AddInParameter(command, "giftCardId", DbType.String, entity.GiftCardId);
            db.AddInParameter(command, "verified", DbType.Boolean, entity.Verified);
        }

        /// <summary>
        /// Removes every author link of one article with a single procedure call, without loading
        /// the links first. Nothing is returned, so an article with no links is not reported.
        /// </summary>
        public void DeleteArticleToAuthorByArticleId(int articleId)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_DeleteArticleToAuthorByArticleId");
            database.AddInParameter(cmd, "articleId", DbType.Int32, articleId);

            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// The argument is sent as the site id, so this deletes links for a whole site rather than
        /// a single link.
        /// </summary>
        public void DeleteArticleToAuthor(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_DeleteArticleToAuthorBySiteIdList");
            database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Gets a specific Author.
        /// </summary>
        /// <param name="articleId"></param>
        /// <param name="authorId"></param>
        /// <returns>The ArticleAuthor for the given article and author, or null if none exists</returns>
        public ArticleAuthor GetArticleAuthor(int articleId, int authorId)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetAuthorByArticleIdAuthorId");
            database.AddInParameter(cmd, "articleId", DbType.Int32, articleId);
            database.AddInParameter(cmd, "authorId", DbType.Int32, authorId);

            // Stays null unless the reader yields a row, which gives callers the documented null
            // for a missing article and author pair.
            ArticleAuthor entity = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                // Only the first row is read; any further rows from the procedure are ignored.
                if (reader.Read())
                {
                    entity = new ArticleAuthor();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Gets a collection of ArticleAuthor entity. (by Article Id)
        /// </summary>
        /// <param name="articleId"></param>
        /// <returns>An ArticleAuthorCollection</returns>
        public ArticleAuthorCollection GetArticleAuthors(int articleId)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetAuthorsByArticleId");
            database.AddInParameter(cmd, "articleId", DbType.Int32, articleId);

            // An article with no authors yields an empty collection, not null.
            ArticleAuthorCollection entities = new ArticleAuthorCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleAuthor entity = new ArticleAuthor();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }

        /// <summary>
        /// Gets a collection of ArticleAuthor entity. (by Author Id)
        /// </summary>
        /// <param name="authorId"></param>
        /// <returns>An ArticleAuthorCollection</returns>
        public ArticleAuthorCollection GetArticleAuthorsByAuthorId(int authorId)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticleAuthorsByAuthorId");
            database.AddInParameter(cmd, "authorId", DbType.Int32, authorId);

            // As with the by-article list, an author with no links yields an empty collection.
            ArticleAuthorCollection entities = new ArticleAuthorCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleAuthor entity = new ArticleAuthor();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }
    }
}

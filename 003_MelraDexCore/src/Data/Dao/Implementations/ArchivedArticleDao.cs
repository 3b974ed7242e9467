/*
 * Maps archived article rows to ArchivedArticle entities and back through named stored procedures
 * on the default Enterprise Library database. The overridden procedure names and the two populate
 * methods are the hooks the base class receives. The public methods build their own commands for
 * batch id lookup, single lookup, filtered paging and restore bookkeeping. Each public method
 * creates its own Database from DatabaseFactory, so no connection or command state is shared
 * between calls.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ArchivedArticleDao : BaseDao<ArchivedArticle>, IArchivedArticleDao
    {
        #region IDao<ArchivedArticle> Members
        protected override string InsertStoredProcedureName
        {
            get { return "adminArchivedArticle_AddArchivedArticle"; }
        }
        protected override string SelectStoredProcedureName
        {
            get { return "adminArchivedArticle_SelectArchivedArticle"; }
        }
        protected override string UpdateStoredProcedureName
        {
            get { return "adminArchivedArticle_UpdateArchivedArticle"; }
        }
        protected override string DeleteStoredProcedureName
        {
            get { throw new NotImplementedException(); }
        }
        #endregion

        /// <summary>
        /// Returns the id column of each row in the order the procedure yields them. batchSize is
        /// passed through unchanged, so any cap on the row count comes from the procedure. No rows
        /// gives an empty list, not null.
        /// </summary>
        public List<int> GetRestoreArticleIds(int batchSize)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminArchivedArticle_GetRestoreArticleIds");
            database.AddInParameter(command, "batchSize", System.Data.DbType.Int32, batchSize);

            var articleIds = new List<int>();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    articleIds.Add(reader.GetInt32("id"));
                }
            }

            return articleIds;
        }

        /// <summary>
        /// Copies the reader's current row into the entity by column name, so callers must call
        /// Read first. Every procedure whose rows feed this method must return all ten of these
        /// columns.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArchivedArticle entity)
        {
            entity.Id = reader.GetInt32("id");
            entity.Created = reader.GetDateTime("created");
            entity.Modified = reader.GetDateTime("modified");
            entity.ArticleId = reader.GetInt32("article_id");
            entity.SiteId = reader.GetInt32("site_id");
            entity.Authors = reader.GetString("authors");
            entity.Title = reader.GetString("title");
            entity.ArticleTypeId = reader.GetInt32("article_type_id");
            entity.IsRestore = reader.GetBoolean("is_restore");
            entity.IsRestoreError = reader.GetBoolean("is_restore_error");
        }

        /// <summary>
        /// Adds the inputs for insert and update. The parameter names mix snake_case and camelCase
        /// and must match the procedures' own names exactly. Id, Created and Modified are not sent.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, ArchivedArticle entity)
        {
            db.AddInParameter(command, "article_id", System.Data.DbType.Int32, entity.ArticleId);
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "title", System.Data.DbType.String, entity.Title);
            db.AddInParameter(command, "authors", System.Data.DbType.String, entity.Authors);
            db.AddInParameter(command, "article_type_id", System.Data.DbType.Int32, entity.ArticleTypeId);
            db.AddInParameter(command, "isRestore", System.Data.DbType.Boolean, entity.IsRestore);
            db.AddInParameter(command, "isRestoreError", System.Data.DbType.Boolean, entity.IsRestoreError);
        }


        /// <summary>
        /// Returns null when no row matches. Read is called once, so when several rows match only
        /// the first is mapped.
        /// </summary>
        public ArchivedArticle GetArchivedArticleByArticleId(int articleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminArchivedArticle_GetArchivedArticleByArticleId");
            database.AddInParameter(command, "articleId", System.Data.DbType.Int32, articleId);

            ArchivedArticle entity = null;
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    entity = new ArchivedArticle();
                    this.PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Fills one page of matching archived articles and records the total match count.
        /// pageStart and pageEnd are sent as given, and the procedure decides how they bound the
        /// page. Each filter argument is always sent, so the procedure decides which values mean no
        /// filter.
        /// </summary>
        public Collections.ArchivedArticleCollection GetArchivedArticles(int siteId, int? articleTypeId, string title, string author, int pageStart, int pageEnd)
        {
            Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminArchivedArticle_GetArchivedArticlesFiltered");
            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "articleTypeId", System.Data.DbType.Int32, articleTypeId);
            database.AddInParameter(command, "title", System.Data.DbType.String, title);
            database.AddInParameter(command, "author", System.Data.DbType.String, author);
            database.AddInParameter(command, "pageStart", System.Data.DbType.Int32, pageStart);
            database.AddInParameter(command, "pageEnd", System.Data.DbType.Int32, pageEnd);
            database.AddOutParameter(command, "totalCount", System.Data.DbType.Int32, 4);

            Collections.ArchivedArticleCollection collection = new Collections.ArchivedArticleCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArchivedArticle entity = new ArchivedArticle();
                    this.PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            // This read comes after the using block because output parameter values are filled
            // only once the reader is closed. If the procedure leaves totalCount as DBNull, the
            // int cast throws InvalidCastException.
            collection.TotalCount = (int)database.GetParameterValue(command, "totalCount");
            return collection;
        }

        /// <summary>
        /// Sends id under the name articleId, and the procedure decides which record it matches. No
        /// row count or result is returned.
        /// </summary>
        public void RemoveRestoredArticle(int id)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminArchivedArticle_RemoveRestoredArticle");
            database.AddInParameter(command, "articleId", System.Data.DbType.Int32, id);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Sets the restore error flag for the given article id. The outcome is neither returned
        /// nor checked.
        /// </summary>
        public void UpdateArchivedArticleRestoreErrorStatusByArticleId(int articleId, Boolean isRestoreError)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminArchivedArticle_UpdateArchivedArticleRestoreErrorStatusByArticleId");
            database.AddInParameter(command, "articleId", System.Data.DbType.Int32, articleId);
            database.AddInParameter(command, "isRestoreError", System.Data.DbType.Boolean, isRestoreError);

            database.ExecuteNonQuery(command);
        }
    }
}

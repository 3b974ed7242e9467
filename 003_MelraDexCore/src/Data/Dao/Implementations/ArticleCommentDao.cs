/*
 * Reads and writes article comments through stored procedures and turns each row into an
 * ArticleComment with one shared mapper. BaseDao receives the four procedure names and the
 * parameter mapping for its own operations, while the public methods issue their own queries.
 * These are a date-bounded list, a paged list that reports its total through an output parameter,
 * a threaded node list, bulk deletes by article, site or public user, and a per-article comment
 * count. Each method gets its own database from DatabaseFactory and disposes its reader before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ArticleCommentDao : BaseDao<ArticleComment>, IArticleCommentDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleComment"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetArticleCommentDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleComment"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleComment"; }
        }

        /// <summary>
        /// Section, user, numeric IP, reply target and status go through the nullable getters, so a
        /// comment with no user or no parent still maps. Text columns and article_id use the plain
        /// getters.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleComment entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.ArticleId = reader.GetInt32("article_id");
            entity.ArticleSectionId = reader.GetNullableInt32("article_section_id");
            entity.Comment = reader.GetString("comment");
            entity.UserId = reader.GetNullableInt32("user_id");
            entity.Nickname = reader.GetString("nick_name");
            entity.Email = reader.GetString("email_address");
            entity.IP = reader.GetString("ip");
            entity.IPNumeric = reader.GetNullableInt64("ip_numeric");
            entity.ReplyToId = reader.GetNullableInt32("reply_to_comment_id");
            entity.Status = reader.GetNullableInt32("status");
            entity.AdminNote = reader.GetString("admin_note");
        }

        /// <summary>
        /// Names differ from the column names read above in places, such as email_address sent as
        /// email and reply_to_comment_id sent as replyToCommentId. These names must match the
        /// insert and update procedures.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ArticleComment entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "articleId", DbType.Int32, entity.ArticleId);
            db.AddInParameter(command, "articleSectionId", DbType.Int32, entity.ArticleSectionId);
            db.AddInParameter(command, "comment", DbType.String, entity.Comment);
            db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);
            db.AddInParameter(command, "nickname", DbType.String, entity.Nickname);
            db.AddInParameter(command, "email", DbType.String, entity.Email);
            db.AddInParameter(command, "ip", DbType.String, entity.IP);
            db.AddInParameter(command, "ipNumeric", DbType.Int64, entity.IPNumeric);
            db.AddInParameter(command, "replyToCommentId", DbType.Int32, entity.ReplyToId);
            db.AddInParameter(command, "status", DbType.Int32, entity.Status);
            db.AddInParameter(command, "adminNote", DbType.String, entity.AdminNote);
        }

        /// <summary>
        /// Both bounds are nullable and passed unchanged, so how an open bound is treated is left
        /// to the procedure.
        /// </summary>
        public ArticleCommentCollection GetArticleCommentByDate(DateTime? startDate, DateTime? endDate)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticleCommentByDate");
            database.AddInParameter(cmd, "startDate", DbType.DateTime, startDate);
            database.AddInParameter(cmd, "endDate", DbType.DateTime, endDate);

            ArticleCommentCollection entities = new ArticleCommentCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleComment entity = new ArticleComment();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }

        public ArticleCommentCollection GetArticleComments(int articleId, int startRowIndex, int endRowIndex, DateTime? startDate, DateTime? endDate)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticleCommentByArticleIdList");
            database.AddInParameter(cmd, "articleId", DbType.Int32, articleId);
            database.AddInParameter(cmd, "startIndex", DbType.Int32, startRowIndex);
            database.AddInParameter(cmd, "endIndex", DbType.Int32, endRowIndex);
            database.AddInParameter(cmd, "startDate", DbType.DateTime, startDate);
            database.AddInParameter(cmd, "endDate", DbType.DateTime, endDate);
            // Output parameter of size 4, the width of an Int32, which the procedure fills with
            // the total number of matching comments, not only the rows of this page.
            database.AddOutParameter(cmd, "numberOfRows", DbType.Int32, 4);

            ArticleCommentCollection entities = new ArticleCommentCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleComment entity = new ArticleComment();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }

            // Read only after the using block has disposed the reader, because an output parameter
            // is filled in once the result set has been consumed and closed. If read earlier it
            // would hold no value, and the int cast could fail.
            entities.TotalCount = (int)database.GetParameterValue(cmd, "numberOfRows");

            return entities;
        }

        /// <summary>
        /// Returns comments as ArticleCommentNode objects that also carry the tree level and sort
        /// key computed by the procedure. The collection keeps the order in which the procedure
        /// returns the rows.
        /// </summary>
        public ArticleCommentNodeCollection GetArticleCommentNodeCollection(int articleId, int? articleSectionId)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticleCommentNodesByArticleIdSectionId");
            database.AddInParameter(cmd, "articleId", DbType.Int32, articleId);
            // A null section id is passed through unchanged.
            database.AddInParameter(cmd, "articleSectionId", DbType.Int32, articleSectionId);

            ArticleCommentNodeCollection entities = new ArticleCommentNodeCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleCommentNode entity = new ArticleCommentNode();
                    // The node is accepted where an ArticleComment is expected, so the shared
                    // mapper fills the common columns before the node-only values are set.
                    PopulateEntityFromReader(reader, entity);
                    entity.Level = (int)reader.GetInt32("level");
                    entity.SortString = reader.GetString("sort_string");

                    entities.Add(entity);
                }
            }
            return entities;
        }

        public void DeleteByArticleId(int articleId)
        {
           var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_DeleteArticleCommentByArticleId");
            database.AddInParameter(cmd, "articleId", DbType.Int32, articleId);

            // Deletes every comment of the article in one call, with no check that the article
            // exists.
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// The argument is a site id; comments are removed for that whole site.
        /// </summary>
        public void DeleteArticleComment(int siteId) 
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_DeleteArticleCommentBySiteIdList");
            database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(cmd);
        }

        public void DeleteArticleCommentsByPublicUserId(int publicUserId) 
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_DeleteArticleCommentByPublicUserIdList");
            database.AddInParameter(cmd, "publicUserId", DbType.Int32, publicUserId);

            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// articleIds travels as a single string, so its list format is whatever the procedure
        /// parses. The result maps article id to count, and an article for which the procedure
        /// returns no row is absent rather than present with zero.
        /// </summary>
        public Dictionary<int, int> GetCommentCountByArticleIds(string articleIds) {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetCommentCountByArticleIds");
            database.AddInParameter(cmd, "articleIds", DbType.String, articleIds);

            var entity = new Dictionary<int, int>();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    int articleId = reader.GetInt32("article_id");
                    // Indexer assignment means a repeated article id overwrites the earlier count
                    // instead of throwing as Dictionary.Add would.
                    entity[articleId] = reader.GetInt32("count");
                }
            }
            return entity;
        }    
    }
}

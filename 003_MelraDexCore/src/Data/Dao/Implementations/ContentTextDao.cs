/*
 * Writes and reads ContentText entries, which hold ranked searchable text for one content item on
 * one site, through the search stored procedures. Insert and update go through BaseDao using the
 * parameters built here. The delete and select name overrides throw NotSupportedException, so any
 * base operation that asks for them fails. A single entry is read with
 * GetContentTextByContentTypeIdAndContentId, and removal is done per site through five bulk delete
 * methods; each makes one procedure call that takes only siteId and returns nothing.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ContentTextDao : BaseDao<ContentText>, IContentTextDao
    {
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminSearch_AddContentText";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminSearch_UpdateContentText";
            }
        }

        protected override string DeleteStoredProcedureName
        {
            // Throwing instead of returning a name means single-entity deletion is unavailable,
            // and rows are removed only through the site-level procedures below.
            get { throw new System.NotSupportedException(); }
        }

        protected override string SelectStoredProcedureName
        {
            // The same applies to select: single-entity reads must use the lookup by site, content
            // type and content id instead.
            get { throw new System.NotSupportedException(); }
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentText entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            // The enum goes out as its integer value, matching how content_type_id is cast back
            // when read.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType);
            db.AddInParameter(command, "rank", DbType.Int32, entity.Rank);
            // The SearchContentText property is sent under the parameter name contentText,
            // matching the content_text column read back below.
            db.AddInParameter(command, "contentText", DbType.String, entity.SearchContentText);

        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, ContentText entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetInt32("site_id");
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.Rank = reader.GetInt32("rank");
            entity.SearchContentText = reader.GetString("content_text");
        }

        /// <summary>
        /// Site, content type and content id are all sent, so the same content id can have separate
        /// text per site and type. Returns null when no row comes back; otherwise only the first
        /// row is mapped.
        /// </summary>
        public ContentText GetContentTextByContentTypeIdAndContentId(int siteId, ContentType contentType, int contentId)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminSearch_GetContentTextByContentTypeIdAndContentId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);

            // Stays null unless a row is read, so a null result means no text is stored for that
            // key.
            ContentText contentText = null;

            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    contentText = new ContentText();
                    PopulateEntityFromReader(reader, contentText);
                }
            }

            return contentText;
        }

        /// <summary>
        /// Cleans up text on the site whose categories no longer exist; which rows qualify is
        /// decided inside the procedure.
        /// </summary>
        public void DeleteContentTextForNonExistingCategoryList(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminSearch_DeleteContentTextForNonExistingCategoryList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            
            database.ExecuteNonQuery(command);
        }
        
        public void DeleteContentTextForNonExistingProductList(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminSearch_DeleteContentTextForNonExistingProductList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Passes only the site id; unlike the targeted deletes around it, this one calls the
        /// site-wide list delete procedure.
        /// </summary>
        public void DeleteContentTextList(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminSearch_DeleteContentTextBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        public void DeleteContentTextForNonExistingArticleList(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminSearch_DeleteContentTextForNonExistingArticleList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Like the other site-level deletes, this creates its own command against the default
        /// database and ignores the affected-row count from ExecuteNonQuery.
        /// </summary>
        public void DeleteContentTextForGenericProductList(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminSearch_DeleteContentTextForGenericProductList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            
            database.ExecuteNonQuery(command);
        }
        
    }
}

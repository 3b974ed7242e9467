/*
 * Maps ContentTag entities to and from the tag stored procedures; each tag ties a content item,
 * given by content type and id, to a site. The name and populate overrides serve BaseDao's
 * single-row operations. GetContentTag looks up one tag by content type and id, and
 * DeleteContentTags clears a site's tags in a single call.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ContentTagDao : BaseDao<ContentTag>, IContentTagDao
    {
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "publicTag_AddContentTag";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicTag_GetContentTagDetail";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminTag_UpdateContentTag";
            }
        }

        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminTag_DeleteContentTag";
            }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, ContentTag entity)
        {
            // Base columns are mapped first, then the three columns this entity adds.
            base.PopulateEntityFromReader(reader, entity);

            // The integer column is cast to ContentType without a range check, so an unknown id
            // becomes an unnamed enum value.
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.SiteId = reader.GetInt32("site_id");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentTag entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            // The enum is cast to int explicitly, so the Int32 parameter receives its numeric
            // value.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
        }

        /// <summary>
        /// Site is not a parameter, so the lookup uses content type and id alone. Only the first
        /// returned row is read, and the method returns null when the procedure yields no rows.
        /// </summary>
        public ContentTag GetContentTag(ContentType contentType, int contentId)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("publicTag_GetContentTagByContentTypeContentIdDetail");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);

            // Stays null unless a row is read, which lets callers tell a missing tag from an
            // existing one.
            ContentTag contentTag = null;

            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    contentTag = new ContentTag();
                    PopulateEntityFromReader(reader, contentTag);
                }
            }

            return contentTag;
        }

        /// <summary>
        /// Sends only siteId and ignores the affected-row count from ExecuteNonQuery, so callers
        /// cannot tell how many tags were removed.
        /// </summary>
        public void DeleteContentTags(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminTag_DeleteContentTagBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

    }
}

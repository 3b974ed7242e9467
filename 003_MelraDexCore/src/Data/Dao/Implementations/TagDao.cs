using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Provides an SQL Server based data access layer for Tags.
    /// </summary>
    /// <since>3.4.0</since>
    /// <version>4.0.0</version>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class TagDao : BaseDao<Tag>, ITagDao
    {
        #region Overrides of BaseDao<Tag>

        /// <summary>
        /// Gets the name of the stored procedure used to insert the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to insert the record.
        /// </value>
        protected override string InsertStoredProcedureName
        {
            get { return "publicTag_AddTag"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to select the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to select the record.
        /// </value>
        protected override string SelectStoredProcedureName
        {
            get { return "publicTag_GetTagDetail"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to update the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to update the record.
        /// </value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminTag_UpdateTag"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to delete the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to delete the record.
        /// </value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminTag_DeleteTag"; }
        }

        /// <summary>
        /// Populates the entity's all properties (except parent properties) using the supplied reader.
        /// </summary>
        /// <param name="reader">The reader to read from.</param>
        /// <param name="entity">The entity to populate..</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Tag entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            // content_tag_id, tag, user_id and is_public_user must be present in every tag result
            // set, including the grouped one read by GetTagsByContentIds.
            entity.ContentTagId = reader.GetInt32("content_tag_id");
            entity.TagName = reader.GetString("tag");
            entity.UserId = reader.GetInt32("user_id");
            entity.IsPublicUser = reader.GetBoolean("is_public_user");
        }

        /// <summary>
        /// Populates the supplied command's parameters collection using the supplied entity.
        /// </summary>
        /// <param name="db">The database object used.</param>
        /// <param name="command">The command whose parameters will be populated.</param>
        /// <param name="entity">The entity containing values to populate command with.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Tag entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // The base class adds the common parameters first. These names must match both the
            // insert procedure and the update procedure.
            db.AddInParameter(command, "ContentTagId", DbType.Int32, entity.ContentTagId);
            db.AddInParameter(command, "tagName", DbType.String, entity.TagName);
            db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);
            db.AddInParameter(command, "isPublicUseR", DbType.Boolean, entity.IsPublicUser);
        }

        #endregion

        /// <summary>
        /// Gets all tags.
        /// </summary>
        /// <param name="contentTagId">The content tag id.</param>
        /// <returns>All tags.</returns>
        public TagCollection GetTags(int contentTagId)
        {
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicTag_GetTagByContentTagIdList");
            // This overload looks tags up by content tag id; the string overload below looks them
            // up by tag name.
            db.AddInParameter(command, "contentTagId", DbType.Int32, contentTagId);
            var result = new TagCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var tag = new Tag();
                    PopulateEntityFromReader(reader, tag);
                    result.Add(tag);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets all tags.
        /// </summary>
        /// <param name="tagName">The tag name.</param>
        /// <returns>All tags.</returns>
        public TagCollection GetTags(string tagName)
        {
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicTag_GetTagByTagName");
            db.AddInParameter(command, "tagName", DbType.String, tagName);
            var result = new TagCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var tag = new Tag();
                    PopulateEntityFromReader(reader, tag);
                    result.Add(tag);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="tagName">Name of the tag.</param>
        /// <returns>The tag.</returns>
        public Tag GetTag(int siteId, ContentType contentType, int contentId, string tagName)
        {
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicTag_GetTagBySiteIdContentTypeIdContentIdTagDetail");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            db.AddInParameter(command, "contentId", DbType.Int32, contentId);
            // The procedure's parameter is named "tag", not "tagName".
            db.AddInParameter(command, "tag", DbType.String, tagName);
            // Stays null when no tag matches all four keys. Only the first row is read.
            Tag result = null;
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    result = new Tag();
                    PopulateEntityFromReader(reader, result);
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes all tags.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteTags(int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminTag_DeleteTagBySiteId");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // Removes every tag of the site in one call and returns nothing.
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes tags by passing public user id.
        /// </summary>
        /// <param name="publicUserId">The public user id.</param>
        public void DeleteTagsByPublicUserId(int publicUserId)
        {
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminTag_DeleteTagByPublicUserIdList");
            // Removes all tags linked to the public user id.
            db.AddInParameter(command, "publicUserId", DbType.Int32, publicUserId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets tags by site id and tagName starts with.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="term">The term.</param>
        /// <param name="selectLimit">The select limit.</param>
        /// <returns>The tag collection.</returns>
        /// <since>1.3.0</since>
        public TagCollection GetTagsBySiteIdLikeTagName(int siteId, string term, int selectLimit)
        {
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminTag_GetTagBySiteIdLikeTagNameList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "term", DbType.String, term);
            // selectLimit is passed to the procedure, which applies the cap and the matching on
            // term.
            db.AddInParameter(command, "selectLimit", DbType.Int32, selectLimit);
            var result = new TagCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var tag = new Tag();
                    PopulateEntityFromReader(reader, tag);
                    result.Add(tag);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets distinct tags by site id and tagName starts with.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="term">The term.</param>
        /// <param name="selectLimit">The select limit.</param>
        /// <returns>The tag collection.</returns>
        /// <since>1.3.0</since>
        public TagCollection GetDistinctTagsBySiteIdLikeTagName(int siteId, string term, int selectLimit)
        {
            var db = DatabaseFactory.CreateDatabase();
            // Same inputs as GetTagsBySiteIdLikeTagName, but calls a separate procedure.
            DbCommand command = db.GetStoredProcCommand("adminTag_GetDistinctTagBySiteIdLikeTagNameList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "term", DbType.String, term);
            db.AddInParameter(command, "selectLimit", DbType.Int32, selectLimit);
            var result = new TagCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var tag = new Tag();
                    PopulateEntityFromReader(reader, tag);
                    result.Add(tag);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets tags with paging.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageIndex">The page index.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>The tags.</returns>
        /// <since>2.0.0</since>
        public TagCollection GetTagsBySiteIdWithPaging(int siteId, int pageIndex, int pageSize)
        {
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminTag_GetTagsBySiteIdWithPaging");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            // Size 4 is the byte width of an Int32. The value is read only after the reader is
            // disposed, because ADO.NET fills output parameters once the result set has been
            // consumed and closed.
            db.AddOutParameter(command, "numberOfRows", DbType.Int32, 4);
            var result = new TagCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var tag = new Tag();
                    PopulateEntityFromReader(reader, tag);
                    result.Add(tag);
                }
            }
            // A direct cast to int throws if the procedure leaves numberOfRows NULL.
            result.TotalCount = (int)db.GetParameterValue(command, "numberOfRows");
            return result;
        }

        /// <summary>
        /// Gets the Tags By ContentIds.
        /// </summary>
        /// <param name="contentIds">The content ids.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <returns>The Tags By ContentIds.</returns>
        /// <since>4.0.0</since>
        public Dictionary<int, TagCollection> GetTagsByContentIds(string contentIds, ContentType contentType)
        {
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminPlatform_GetContentTagsOfContentIds");
            // contentIds is a single string holding many ids; the procedure decides how to split
            // it. Unlike the other methods, these parameter names carry the @ prefix.
            db.AddInParameter(command, "@contentIds", System.Data.DbType.String, contentIds);
            db.AddInParameter(command, "@contentType", System.Data.DbType.Int32, (int)contentType);
            var result = new Dictionary<int, TagCollection>();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var tag = new Tag();
                    PopulateEntityFromReader(reader, tag);
                    // content_id comes from the same row as the tag and is the grouping key.
                    var contentId = reader.GetInt32("content_id");
                    // Rows are grouped per content id, and a new collection is created on the
                    // first row for each id. Contents with no tags get no key at all, so callers
                    // must handle a missing key.
                    if (result.ContainsKey(contentId))
                    {
                        result[contentId].Add(tag);
                    }
                    else
                    {
                        result[contentId] = new TagCollection();
                        result[contentId].Add(tag);
                    }
                }
            }
            return result;
        }
    }
}

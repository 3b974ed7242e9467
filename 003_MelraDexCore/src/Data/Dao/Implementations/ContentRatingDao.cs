using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Data access object for ContentRating entities
    /// </summary>
    [Interceptor(typeof (CachingInterceptor))]
    public class ContentRatingDao : BaseDao<ContentRating>, Interfaces.IContentRatingDao
    {
        #region IDao<ContentRating> Members

        /// <summary>
        /// Deletes the specified entity
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminContentRating_DeleteContentRating"; }
        }

        /// <summary>
        /// Inserts the specified entity
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminContentRating_AddContentRating"; }
        }

        /// <summary>
        /// Updates the specified entity
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminContentRating_UpdateContentRating"; }
        }

        /// <summary>
        /// Selects the specified entity
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicContentRating_GetContentRatingDetail"; }
        }

        /// <summary>
        /// Populates an entity from a SQL data reader
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ContentRating entity)
        {

            base.PopulateEntityFromReader(reader, entity);

            entity.ContentId = reader.GetInt32("content_id");
            // The int is cast straight to ContentType. An unknown number still converts, leaving
            // an undefined enum value on the entity.
            entity.ContentTypeId = (ContentType) reader.GetInt32("content_type_id");
            // Rating is read as a decimal, matching the DbType.Decimal used when it is written
            // back.
            entity.Rating = reader.GetDecimal("rating");
            entity.SiteId = reader.GetInt32("site_id");
            entity.RatingCount = reader.GetInt32("rating_count");
        }

        /// <summary>
        /// Populates an SQL statement or stored procedure parameters from the specified entity
        /// </summary>
        /// <param name="entity">The entity for which the SQL paramters are being populated from</param>
        /// <param name="command">A <see cref="DbCommand"/> instance</param>
        /// <param name="db">The database instance for the current connection</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentRating entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "contentTypeId", DbType.Int32, entity.ContentTypeId);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "rating", DbType.Decimal, entity.Rating);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "ratingCount", DbType.Int32, entity.RatingCount);
        }

        #endregion

        #region IContentRatingDao Members

        /// <summary>
        /// Gets a ContentRating entity by site id, content type and content id
        /// </summary>
        /// <param name="siteId">The id of the platform site</param>
        /// <param name="contentType">The type of the content</param>
        /// <param name="contentId">The id of the content</param>
        /// <returns>
        /// A ContentRating entity
        /// </returns>
        public ContentRating GetContentRating(int siteId, ContentType contentType, int contentId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicPlatform_GetContentRatingByContentTypeIdContentIdSiteId");

            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.AddInParameter(cmd, "contentTypeId", DbType.Int32, (int) contentType);
            db.AddInParameter(cmd, "contentId", DbType.Int32, contentId);

            // Stays null when no rating exists for the site, type and id, so callers must test for
            // null.
            ContentRating contentRating = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                // Only the first row is used. Any further rows for the same site, type and id are
                // ignored.
                if (reader.Read())
                {
                    contentRating = new ContentRating();
                    PopulateEntityFromReader(reader, contentRating);
                }
            }

            return contentRating;
        }

        /// <summary>
        /// Returns the single scalar from publicPlatform_GetProductContentRatingCount. siteId is
        /// nullable and is passed on as given.
        /// </summary>
        public int GetProductContentRatingCount(int? siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicPlatform_GetProductContentRatingCount");

            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            // The unboxing cast needs the scalar to be a non-null boxed Int32. A null result
            // throws NullReferenceException, and a different numeric type throws
            // InvalidCastException.
            return (int)db.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Gets a collection of ContentRating entities by site id, content type and multiple content ids
        /// </summary>
        /// <param name="siteId">The id of the platform site</param>
        /// <param name="contentType">The type of the content</param>
        /// <param name="contentIds">Content ids to build the sql in clause</param>
        /// <returns>
        /// A collection of ContentRating entities
        /// </returns>
        public ContentRatingCollection GetContentRatings(int siteId, ContentType contentType, string contentIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("publicPlatform_GetContentRatingByContentTypeIdContentIdsSiteIdList");

            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.AddInParameter(cmd, "contentTypeId", DbType.Int32, (int) contentType);
            // contentIds is passed as one string for the procedure to split. Its format is not
            // checked here.
            db.AddInParameter(cmd, "contentIds", DbType.String, contentIds);

            // Created up front, so no matching ratings gives an empty collection rather than null.
            ContentRatingCollection contentRatingCollection = new ContentRatingCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ContentRating contentRating = new ContentRating();
                    PopulateEntityFromReader(reader, contentRating);
                    contentRatingCollection.Add(contentRating);
                }
            }
            return contentRatingCollection;
        }

        /// <summary>
        /// Gets ContentRating entities by content type, content id list and label id
        /// </summary>
        /// <param name="contentIdList">The content ids as a string and comma separated</param>
        /// <param name="contentTypeId">The type id of the content type</param>
        /// <returns>
        /// A ContentRating collection
        /// </returns>
        public ContentRatingCollection GetContentRatingByContentTypeContentIdList(string contentIdList,
                                                                                  int contentTypeId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("publicArticle_GetContentRatingByContentIdListContentTypeId");

            // This method takes a raw int type id instead of ContentType and sends no site id,
            // unlike GetContentRatings above.
            db.AddInParameter(cmd, "contentIdList", DbType.String, contentIdList);
            db.AddInParameter(cmd, "contentTypeId", DbType.Int32, contentTypeId);

            ContentRatingCollection contentRatingCollection = new ContentRatingCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ContentRating contentRating = new ContentRating();
                    PopulateEntityFromReader(reader, contentRating);
                    contentRatingCollection.Add(contentRating);
                }
            }
            return contentRatingCollection;
        }

        /// <summary>
        /// Deletes ContentRating entities that do not have a corresponding content id for the content id list, content type and site id specified
        /// </summary>
        /// <param name="contentType">The type id of the content type</param>
        /// <param name="contentIds">The content id list</param>
        /// <param name="siteId">The id of the platform site</param>
        public void DeleteContentRatingsWithoutContentIds(ContentType contentType, string contentIds,
                                                          int? siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("adminContentRating_DeleteContentRatingsWithoutContentIds");

            // Per the summary, contentIds lists the ids to keep. Ratings of this type and site
            // whose content id is missing from the list are the ones removed.
            db.AddInParameter(cmd, "contentTypeId", DbType.Int32, (int) contentType);
            db.AddInParameter(cmd, "contentIds", DbType.String, contentIds);
            // siteId is nullable and is passed on as given.
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Deletes all content rating entities for a specific site
        /// </summary>
        /// <param name="siteId">The unique id of the site for which rating entities should be removed</param>
        public void DeleteContentRatingsBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("adminContentRating_DeleteContentRatingsBySiteId");

            // Removes every rating for the site in one call, whatever the content type.
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(cmd);
        }


        #endregion
    }
}

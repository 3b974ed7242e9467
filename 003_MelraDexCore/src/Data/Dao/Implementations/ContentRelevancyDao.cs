using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Data access object for ContentRelevancy entities
    /// </summary>
    [Interceptor(typeof (CachingInterceptor))]
    public class ContentRelevancyDao : BaseDao<ContentRelevancy>, Interfaces.IContentRelevancyDao
    {
        #region IContentRelevancyDao<ContentRelevancy> Members

        /// <summary>
        /// Deletes the specified entity
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminSearch_DeleteContentRelevancy"; }
        }

        /// <summary>
        /// Inserts the specified entity
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminSearch_AddContentRelevancy"; }
        }

        /// <summary>
        /// Updates the specified entity
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminSearch_UpdateContentRelevancy"; }
        }

        /// <summary>
        /// Selects the specified entity
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicSearch_GetContentRelevancyDetail"; }
        }

        /// <summary>
        /// Populates an entity from a SQL data reader
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ContentRelevancy entity)
        {

            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetInt32("site_id");
            entity.ContentType = (ContentType) reader.GetInt32("content_type_id");
            // Read as a nullable int, since content_property_id is the one optional column in this
            // mapping.
            entity.ContentPropertyId = reader.GetNullableInt32("content_property_id");
            entity.ContentPropertyName = reader.GetString("content_property_name");
            entity.RelevancyScore = reader.GetInt32("relevancy_score");
            // omit_norms is read as a boolean, matching the DbType.Boolean used when it is
            // written.
            entity.OmitNorms = reader.GetBoolean("omit_norms");
            
        }

        /// <summary>
        /// Populates an SQL statement or stored procedure parameters from the specified entity
        /// </summary>
        /// <param name="db">The database instance for the current connection</param>
        /// <param name="command">A <see cref="DbCommand"/> instance</param>
        /// <param name="entity">The entity for which the SQL paramters are being populated from</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentRelevancy entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            // The enum is sent as its int value, mirroring the cast on content_type_id when
            // reading.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int) entity.ContentType);
            db.AddInParameter(command, "contentPropertyId", DbType.String, entity.ContentPropertyId);
            db.AddInParameter(command, "contentPropertyName", DbType.String, entity.ContentPropertyName);
            db.AddInParameter(command, "relevancyScore", DbType.String, entity.RelevancyScore);
            db.AddInParameter(command, "omitNorms", DbType.Boolean, entity.OmitNorms);
        }

        #endregion

        #region IContentRelevancyDao Members

        /// <summary>
        /// Gets a collection of content relevancy entities by site, content type and with paging support
        /// </summary>
        /// <param name="siteId">The unique id of the site</param>
        /// <param name="contentType">The content type of the content type</param>
        /// <param name="pageSize">The size of the page for paging support</param>
        /// <param name="pageIndex">The one based page index</param>
        /// <returns>
        /// A busines entity content relevancy collection
        /// </returns>
        public ContentRelevancyCollection GetContentRelevancy(int siteId, ContentType contentType, int pageSize, int pageIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("publicSearch_GetContentRelevancyBySiteIdContentTypeIdWithPaging");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.AddInParameter(cmd, "contentTypeId", DbType.Int32, (int) contentType);
            db.AddInParameter(cmd, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(cmd, "pageIndex", DbType.Int32, pageIndex);
            // Size 4 is the byte width of the Int32 total row count.
            db.AddOutParameter(cmd, "totalRowCount", DbType.Int32, 4);

            // Created before the query runs, so a page with no rows returns an empty collection
            // whose TotalCount is still set below.
            ContentRelevancyCollection contentRelevancyCollection = new ContentRelevancyCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ContentRelevancy contentRelevancy = new ContentRelevancy();
                    PopulateEntityFromReader(reader, contentRelevancy);
                    contentRelevancyCollection.Add(contentRelevancy);
                }
            }

            // Output parameters are only populated after the reader is closed, so this line must
            // stay outside the using block. TotalCount is the count across all pages, not this
            // page. For example, pageSize 20 with TotalCount 45 gives three pages of 20, 20 and 5
            // rows.
            contentRelevancyCollection.TotalCount = (int) db.GetParameterValue(cmd, "totalRowCount");
            return contentRelevancyCollection;
        }

        /// <summary>
        /// Gets a collection of content relevancy entities by site, and with paging support
        /// </summary>
        /// <param name="siteId">The unique id of the site</param>
        /// <param name="pageSize">The size of the page for paging support</param>
        /// <param name="pageIndex">The one based page index</param>
        /// <returns>
        /// A content relevancy entity collection
        /// </returns>
        public ContentRelevancyCollection GetContentRelevancy(int siteId, int pageSize, int pageIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("publicSearch_GetContentRelevancyBySiteIdWithPaging");
            // No contentTypeId is sent, so relevancy rows of every content type in the site are
            // paged together.
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
           
            db.AddInParameter(cmd, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(cmd, "pageIndex", DbType.Int32, pageIndex);
            // Same Int32 output as the typed overload, with size 4 bytes.
            db.AddOutParameter(cmd, "totalRowCount", DbType.Int32, 4);

            ContentRelevancyCollection contentRelevancyCollection = new ContentRelevancyCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ContentRelevancy contentRelevancy = new ContentRelevancy();
                    PopulateEntityFromReader(reader, contentRelevancy);
                    contentRelevancyCollection.Add(contentRelevancy);
                }
            }

            // Read after the reader is disposed, because the output value is not available while
            // rows are still open.
            contentRelevancyCollection.TotalCount = (int)db.GetParameterValue(cmd, "totalRowCount");
            return contentRelevancyCollection;
        }

        /// <summary>
        /// Deletes all content relevancy entities for a specific site
        /// </summary>
        /// <param name="siteId">The unique id of the site for which relevancy entities should be removed</param>
        public void DeleteContentRelevancyBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("adminSearch_DeleteContentRelevancyBySiteId");

            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            // Clears relevancy rows for the site across all content types.
            // DeleteContentRelevancyBySiteIdContentTypeId narrows this to one type.
            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Deletes all content relevancy entities for a specific site and content type
        /// </summary>
        /// <param name="siteId">The unique id of the site for which relevancy entities should be removed</param>
        /// <param name="contentType">The unique id of the content type for which relevancy entities should be removed</param>
        public void DeleteContentRelevancyBySiteIdContentTypeId(int siteId, ContentType contentType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("adminSearch_DeleteContentRelevancyBySiteIdContentTypeId");

            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.AddInParameter(cmd, "contentTypeId", DbType.Int32, (int) contentType);

            // Only rows matching both the site and the content type are removed. Other types in
            // the same site stay.
            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Gets all content relevancy entities for a specific site and content type
        /// </summary>
        /// <param name="siteId">The unique id of the site for which relevancy entities are required</param>
        /// <param name="contentType">The unique id of the content type for which relevancy entities should required</param>
        public ContentRelevancyCollection GetContentRelevancy(int siteId, ContentType contentType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("publicSearch_GetContentRelevancyBySiteIdContentTypeId");

            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.AddInParameter(cmd, "contentTypeId", DbType.Int32, (int) contentType);
    
            // Unpaged: every matching row is loaded into memory, and TotalCount is never set here.
            ContentRelevancyCollection contentRelevancyCollection = new ContentRelevancyCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ContentRelevancy contentRelevancy = new ContentRelevancy();
                    PopulateEntityFromReader(reader, contentRelevancy);
                    contentRelevancyCollection.Add(contentRelevancy);
                }
            }
            return contentRelevancyCollection;
        }

        /// <summary>
        /// Gets all content relevancy entities for a specific site
        /// </summary>
        /// <param name="siteId">The unique id of the site for which relevancy entities are required</param>
        public ContentRelevancyCollection GetContentRelevancy(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("publicSearch_GetContentRelevancyBySiteId");

            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            // Unpaged and unfiltered by type: every relevancy row for the site is loaded, and
            // TotalCount is left unset.
            ContentRelevancyCollection contentRelevancyCollection = new ContentRelevancyCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ContentRelevancy contentRelevancy = new ContentRelevancy();
                    PopulateEntityFromReader(reader, contentRelevancy);
                    contentRelevancyCollection.Add(contentRelevancy);
                }
            }
            return contentRelevancyCollection;
        }

        #endregion

        /// <summary>
        /// Search for the content relevancy entities within a specific site and optionally filtered by specified content type and search text
        /// </summary>
        /// <param name="siteId">The unique id of the site</param>
        /// <param name="contentType">The id of the content type</param>
        /// <param name="searchText">The text to search for</param>
        /// <param name="pageSize">The size of the page for paging support</param>
        /// <param name="pageIndex">The one based page index</param>
        /// <returns>
        /// A busines entity content relevancy collection
        /// </returns>
        public ContentRelevancyCollection SearchContentRelevancy(int siteId, ContentType? contentType, string searchText,
                                                                 int pageSize, int pageIndex)
        {

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd =
                db.GetStoredProcCommand("publicSearch_SearchContentRelevancyBySiteIdContentTypeIdWithPaging");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            // contentType is nullable here. Per the summary, a null value is how callers leave the
            // content type filter off.
            db.AddInParameter(cmd, "contentTypeId", DbType.Int32, contentType);
            // searchText is passed on as is. Any empty-string or wildcard handling is up to the
            // procedure.
            db.AddInParameter(cmd, "searchText", DbType.String, searchText);
            db.AddInParameter(cmd, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(cmd, "pageIndex", DbType.Int32, pageIndex);
            // Size 4 is the byte width of the Int32 total row count.
            db.AddOutParameter(cmd, "totalRowCount", DbType.Int32, 4);

            ContentRelevancyCollection contentRelevancyCollection = new ContentRelevancyCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ContentRelevancy contentRelevancy = new ContentRelevancy();
                    PopulateEntityFromReader(reader, contentRelevancy);
                    contentRelevancyCollection.Add(contentRelevancy);
                }
            }

            // This read has to follow disposal of the reader, since output parameters are filled
            // only after the reader is closed. TotalCount counts every match, not just this page.
            contentRelevancyCollection.TotalCount = (int)db.GetParameterValue(cmd, "totalRowCount");
            return contentRelevancyCollection;
        }
    }
}

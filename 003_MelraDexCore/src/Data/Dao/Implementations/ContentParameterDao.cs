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
    /// Data access object for ContentParameter entities
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class ContentParameterDao : BaseDao<ContentParameter>, Interfaces.IContentParameterDao
    {
        #region IDao<ContentParameter> Members

        /// <summary>
        /// Deletes the specified entity
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminContent_DeleteContentParameter"; }
        }

        /// <summary>
        /// Inserts the specified entity
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminContent_AddContentParameter"; }
        }

        /// <summary>
        /// Updates the specified entity
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminContent_UpdateContentParameter"; }
        }

        /// <summary>
        /// Gets the content parameter stored procedure name
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicContent_GetContentParameterDetails"; }
        }

        /// <summary>
        /// Populates an entity from a SQL data reader
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ContentParameter entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            // content_type_id is cast straight to the ContentType enum. A stored number with no
            // matching member still converts without error, so later code can see an undefined
            // enum value.
            entity.ContentTypeId = (ContentType) reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.ContentParameterType = reader.GetString("content_parameter_type");
            entity.ContentParameterValue = reader.GetString("content_parameter_value");
        }

        /// <summary>
        /// Populates an SQL statement or stored procedure parameters from the specified entity
        /// </summary>
        /// <param name="db">The database instance for the current connection</param>
        /// <param name="command">The <see cref="DbCommand"/> instance for the current connection</param>
        /// <param name="entity">The entity for which the SQL paramters are being populated from</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command,
                                                             ContentParameter entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            // The enum is sent as its underlying int to match the Int32 parameter type. This
            // mirrors how content_type_id is cast back to ContentType when read.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int) entity.ContentTypeId);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "contentParameterType", DbType.String, entity.ContentParameterType);
            db.AddInParameter(command, "contentParameterValue", DbType.String, entity.ContentParameterValue);
        }

        #endregion

        #region IContentParameterDao Members

        /// <summary>
        /// Gets all ContentParameter entities for the specified content based on type and id
        /// </summary>
        /// <param name="contentType">The type of content</param>
        /// <param name="contentId">The id of the content</param>
        /// <returns>
        /// A collection of ContentParameter entities
        /// </returns>
        public ContentParameterCollection GetContentParametersByContentIdContentType(ContentType contentType,
                                                                                     int contentId)
        {
            // A fresh command is built on the default configured database for each call, so no
            // command state carries over between calls.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicContent_GetContentParameterDetailsByContentId");

            db.AddInParameter(cmd, "contentType", DbType.Int32, (int) contentType);
            db.AddInParameter(cmd, "contentId", DbType.Int32, contentId);

            // Created before the query runs, so content with no parameters yields an empty
            // collection rather than null.
            ContentParameterCollection contentParameterCollection = new ContentParameterCollection();
            // The using block disposes the reader even when populating an entity throws part way
            // through the rows.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ContentParameter contentParameter = new ContentParameter();
                    // Rows go through the same PopulateEntityFromReader override used for
                    // single-entity reads. Every column that override reads must therefore be in
                    // this procedure's result set.
                    PopulateEntityFromReader(reader, contentParameter);
                    contentParameterCollection.Add(contentParameter);
                }
            }
            return contentParameterCollection;
        }


        /// <summary>
        /// Gets all ContentParameter entities for the specified content based on type, id and parameter type
        /// </summary>
        /// <param name="contentType">The type of content</param>
        /// <param name="contentId">The id of the content</param>
        /// <param name="contentParameterType">The content parameter type</param>
        /// <returns>
        /// A ContentParameter entitiy
        /// </returns>
        public ContentParameter GetContentParameterByContentTypeContentIdParameterType(ContentType contentType,
                                                                                       int contentId,
                                                                                       string contentParameterType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicContent_GetContentParameterDetailsByContentIdContentParameterType");


            db.AddInParameter(cmd, "contentType", DbType.Int32, (int) contentType);
            db.AddInParameter(cmd, "contentId", DbType.Int32, contentId);
            db.AddInParameter(cmd, "contentParameterType", DbType.String, contentParameterType);

            // Stays null when no row matches, so callers must handle a null result rather than an
            // empty entity.
            ContentParameter contentParameter = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                // Only the first row is read. If the procedure returns several rows for the same
                // type, id and parameter type, the rest are ignored.
                if (reader.Read())
                {
                    contentParameter = new ContentParameter();
                    PopulateEntityFromReader(reader, contentParameter);
                }
            }
            return contentParameter;
        }

        /// <summary>
        /// Gets a collection of content parameters with an sql injected query for the contentType, parameterType and content id's 
        /// </summary>
        /// <param name="contentType">The type of content</param>
        /// <param name="contentParameterType">The content parameter type</param>
        /// <param name="contentIds">Content ids to build the sql in clause</param>
        /// <returns>
        /// A collection of ContentParameter entities
        /// </returns>
        public ContentParameterCollection GetContentParametersByContentTypeParameterTypeContentIds(
            ContentType contentType,
            string contentParameterType,
            string contentIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicContent_GetContentParametersByContentTypeParameterTypeContentIds");

            db.AddInParameter(cmd, "contentType", DbType.Int32, (int) contentType);
            db.AddInParameter(cmd, "contentParameterType", DbType.String, contentParameterType);
            // contentIds goes to the procedure as one string, not a list. Its format must be
            // whatever the procedure parses, and nothing here checks it.
            db.AddInParameter(cmd, "contentIds", DbType.String, contentIds);

            ContentParameterCollection contentParameterCollection = new ContentParameterCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ContentParameter contentParameter = new ContentParameter();
                    PopulateEntityFromReader(reader, contentParameter);
                    contentParameterCollection.Add(contentParameter);
                }
            }
            return contentParameterCollection;
        }


        #endregion
    }
}

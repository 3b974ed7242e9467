namespace MelraDex.Core.Data.Dao.Implementations
{
    using System;
    using System.Data;
    using System.Data.Common;

    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Interception;

    using Microsoft.Practices.EnterpriseLibrary.Data;

    /// <summary>
    /// Data access and persistance functionality related to the <see cref="ProductCompleteness"/> entity.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public class ProductCompletenessDao : BaseDao<ProductCompleteness>, IProductCompletenessDao
    {
        /// <summary>
        /// Gets the delete stored procedure name.
        /// </summary>
        /// <value>The delete stored procedure.</value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminSearch_DeleteProductCompleteness"; }
        }

        /// <summary>
        /// Gets the insert stored procedure name.
        /// </summary>
        /// <value>The insert stored procedure.</value>
        protected override string InsertStoredProcedureName
        {
            get { return "adminSearch_AddProductCompleteness"; }
        }

        /// <summary>
        /// Gets the update stored procedure name.
        /// </summary>
        /// <value>The update stored procedure.</value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminSearch_UpdateProductCompleteness"; }
        }

        /// <summary>
        /// Gets the select stored procedure name.
        /// </summary>
        /// <value>The select stored procedure.</value>
        protected override string SelectStoredProcedureName
        {
            get { return "publicSearch_GetProductCompletenessDetail"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductCompleteness entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetInt32("site_id");
            // The stored integer is cast straight to the enum, so a value with no matching member
            // still produces a ContentType without raising an error.
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.ContentPropertyId = reader.GetInt32("content_property_id");
            entity.ContentPropertyName = reader.GetString("content_property_name");
            // Completeness and incompleteness are stored as two separate integers; nothing here
            // checks that they are consistent with each other.
            entity.CompletenessScore = reader.GetInt32("completeness_score");
            entity.IncompletenessScore = reader.GetInt32("incompleteness_score");
        }

        /// <summary>
        /// Populates the entity's properties.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductCompleteness entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            // The enum is written as its integer value, mirroring the cast on the read side.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType);
            db.AddInParameter(command, "contentPropertyId", DbType.Int32, entity.ContentPropertyId);
            db.AddInParameter(command, "contentPropertyName", DbType.String, entity.ContentPropertyName);
            db.AddInParameter(command, "completenessScore", DbType.Int32, entity.CompletenessScore);
            db.AddInParameter(command, "incompletenessScore", DbType.Int32, entity.IncompletenessScore);
        }

        /// <summary>
        /// Deletes the product completeness by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteProductCompletenessBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearch_DeleteProductCompletenessBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the product completeness by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        public ProductCompletenessCollection GetProductCompleteness(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetProductCompletenessBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            var results = new ProductCompletenessCollection();
            using (var dataReader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (dataReader.Read())
                {
                    var productCompleteness = new ProductCompleteness();
                    PopulateEntityFromReader(dataReader, productCompleteness);
                    results.Add(productCompleteness);
                }
            }

            return results;
        }

        /// <summary>
        /// Gets the product completeness by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        public ProductCompletenessCollection GetProductCompleteness(int siteId, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetProductCompletenessBySiteIdWithPaging");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            // The output parameter size is given as sizeof(Int32), which is 4 bytes.
            database.AddOutParameter(command, "totalRowCount", DbType.Int32, sizeof(Int32));

            var results = new ProductCompletenessCollection();
            using (var dataReader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (dataReader.Read())
                {
                    var productCompleteness = new ProductCompleteness();
                    PopulateEntityFromReader(dataReader, productCompleteness);
                    results.Add(productCompleteness);
                }
            }

            // This is read only after the reader is disposed, because an output value is set only
            // once the results are consumed. The cast throws if the value is DBNull.
            results.TotalCount = (int)database.GetParameterValue(command, "totalRowCount");
            return results;
        }

        /// <summary>
        /// Gets the product completeness by site id and by content type. Supported content type: Product.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <returns></returns>
        public ProductCompletenessCollection GetProductCompleteness(int siteId, ContentType contentType)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetProductCompletenessBySiteIdContentType");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);

            var results = new ProductCompletenessCollection();
            using (var dataReader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (dataReader.Read())
                {
                    var productCompleteness = new ProductCompleteness();
                    PopulateEntityFromReader(dataReader, productCompleteness);
                    results.Add(productCompleteness);
                }
            }

            return results;
        }

        /// <summary>
        /// Gets the product completeness by site id, by content type and by content property. Supported content type: Product.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentPropertyId">The content property id.</param>
        /// <returns></returns>
        public ProductCompleteness GetProductCompleteness(int siteId, ContentType contentType, int contentPropertyId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetProductCompletenessBySiteIdContentTypeContentProperty");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            // The property id is an int but is declared as DbType.String, so the provider sends it
            // as text and the procedure must accept it that way.
            database.AddInParameter(command, "contentPropertyId", DbType.String, contentPropertyId);

            ProductCompleteness productCompleteness = null;
            using (var dataReader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (dataReader.Read())
                {
                    productCompleteness = new ProductCompleteness();
                    PopulateEntityFromReader(dataReader, productCompleteness);
                }
            }

            return productCompleteness;
        }

        /// <summary>
        /// Gets the product completeness by site id and by content type with paging. Supported content type: Product.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns></returns>
        public ProductCompletenessCollection GetProductCompleteness(int siteId, ContentType contentType, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetProductCompletenessBySiteIdContentTypeIdWithPaging");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            database.AddOutParameter(command, "totalRowCount", DbType.Int32, sizeof(Int32));

            var results = new ProductCompletenessCollection();
            using (var dataReader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (dataReader.Read())
                {
                    var productCompleteness = new ProductCompleteness();
                    PopulateEntityFromReader(dataReader, productCompleteness);
                    results.Add(productCompleteness);
                }
            }

            results.TotalCount = (int)database.GetParameterValue(command, "totalRowCount");
            return results;
        }
        
        /// <summary>
        /// Gets the product completeness by site id, by content type and the searched text with paging. Supported content type: Product.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns></returns>
        public ProductCompletenessCollection SearchProductCompleteness(int siteId, ContentType? contentType, string searchText, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_SearchProductCompletenessBySiteIdContentTypeIdContentPropertyWithPaging");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // Here the content type is nullable and passed as is; a null value reaches the
            // procedure as a null parameter value, so the procedure decides what a missing content
            // type means.
            database.AddInParameter(command, "contentTypeId", DbType.Int32, contentType);
            // The search text is passed unchanged; how it is matched, and what an empty or null
            // value returns, is up to the procedure.
            database.AddInParameter(command, "searchText", DbType.String, searchText);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            database.AddOutParameter(command, "totalRowCount", DbType.Int32, sizeof(Int32));

            var results = new ProductCompletenessCollection();
            using (var dataReader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (dataReader.Read())
                {
                    var productCompleteness = new ProductCompleteness();
                    PopulateEntityFromReader(dataReader, productCompleteness);
                    results.Add(productCompleteness);
                }
            }

            results.TotalCount = (int)database.GetParameterValue(command, "totalRowCount");
            return results;
        }

        /// <summary>
        /// Asks the procedure whether any inputs to the site's completeness scores changed after
        /// modifiedSince.
        /// </summary>
        public Boolean ProductCompletenessFactorsModified(Int32 siteId, DateTime modifiedSince)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearch_ProductCompletenessModified");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // DbType.DateTime is sent without a time zone, so modifiedSince has to use the same
            // clock basis as the stored modification times.
            database.AddInParameter(command, "modifiedSince", DbType.DateTime, modifiedSince);

            // Defaults to false when the procedure returns no row, so a missing row reads as "not
            // modified".
            Boolean modified = false;
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    modified = reader.GetBoolean("modified");
                }
            }

            return modified;
        }
    }
}

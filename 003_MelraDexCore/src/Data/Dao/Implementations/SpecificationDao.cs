using System;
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
    /// Defines the methods to interact with the persistance data store for specifications.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class SpecificationDao : BaseDao<Specification>, ISpecificationDao
    {
        /// <summary>
        /// Name of the stored procedure for inserting a row
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddSpecification"; }
        }

        /// <summary>
        /// Name of the stored procedure for selecting one or more rows
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetSpecificationDetail"; }
        }

        /// <summary>
        /// Name of the stored procedure for updating a row
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateSpecification"; }
        }

        /// <summary>
        /// Name of the stored procedure for deleting a row
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteSpecification"; }
        }

        /// <summary>
        /// Populate an entity instance from a given NullableDataReader row
        /// </summary>
        /// <param name="reader">NullableDataReader instance</param>
        /// <param name="entity">Entity instance to be populated</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Specification entity)
        {
            // Base fields are read first, then the specification columns; the column names must
            // match what every select procedure in this class returns, or the read fails.
            base.PopulateEntityFromReader(reader, entity);
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.SpecificationTypeId = reader.GetInt32("spec_type_id");
            entity.SpecificationValue = reader.GetString("specification");
            entity.DisplayOptions = reader.GetInt32("display_options");
            // sort_order is read as a 16-bit value, which matches the Int16 parameter used when
            // saving.
            entity.SortOrder = reader.GetInt16("sort_order");
        }

        /// <summary>
        /// Populate the parameters for the stored procedure from the given entity instance
        /// </summary>
        /// <param name="db">Database reference</param>
        /// <param name="command">Command reference whose parameter collection is updated</param>
        /// <param name="entity">Entity from which the parameter values should be read off</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Specification entity)
        {
            // Base parameters come first; the parameter names must match those expected by the
            // insert and update procedures.
            base.PopulateParametersFromEntity(db, command, entity);
            // The enum is sent as its underlying integer, so changing ContentType member values
            // changes what is stored.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "specificationTypeId", DbType.Int32, entity.SpecificationTypeId);
            db.AddInParameter(command, "specification", DbType.String, entity.SpecificationValue);
            db.AddInParameter(command, "displayOptions", DbType.Int32, entity.DisplayOptions);
            db.AddInParameter(command, "sortOrder", DbType.Int16, entity.SortOrder);
        }

        /// <summary>
        /// Saves the specification and, when it belongs to a product, marks that product as
        /// changed; other content types are saved without touching any product.
        /// </summary>
        public override void Save(Specification entity)
        {
            // For a product, the product is flagged as content-modified before the specification
            // row is written, so the flag is set even if the save that follows fails.
            if ((entity.ContentType) == ContentType.Product)
            {
                DaoFactory factory = new DaoFactory();
                IProductDao productDao = factory.CreateDao<IProductDao>();
                productDao.UpdateProductContentModifiedStatus(entity.ContentId.ToString(), true);
            }
            base.Save(entity);
        }

        /// <summary>
        /// Like Save, but the product is flagged as changed only when contentModified is true;
        /// passing false saves the row and leaves the product flag as it is.
        /// </summary>
        public void SaveWithContentModifiedStatus(Specification specification, bool contentModified)
        {
            if ((specification.ContentType) == ContentType.Product)
            {
                DaoFactory factory = new DaoFactory();
                IProductDao productDao = factory.CreateDao<IProductDao>();
                // A false value never clears the flag here; it only skips setting it.
                if (contentModified)
                {
                    productDao.UpdateProductContentModifiedStatus(specification.ContentId.ToString(), true);
                }
            }
            base.Save(specification);
        }
        /// <summary>
        /// Select the list of specification linked to the specified content type and the content
        /// </summary>
        /// <param name="contentType">Content type linked to content e.g. product/sku</param>
        /// <param name="contentId">ContentId linked to the content type</param>
        /// <returns>A specifications object which holss collection of all specification objects</returns>
        public SpecificationCollection GetSpecifications(ContentType contentType, int contentId)
        {
            // A fresh command is built on the default database for every call; results are not
            // cached here, since any caching comes from the interceptor on the class.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicProduct_GetSpecificationByContentTypeIdContentIdList");
            db.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)contentType);
            db.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);
            SpecificationCollection specificationCollection = new SpecificationCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Specification specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                    specificationCollection.Add(specification);
                }
            }
            return specificationCollection;
        }

        /// <summary>
        /// Get specification for specified content type, content id and specification type id
        /// </summary>
        /// <param name="contentType">content type of the content</param>
        /// <param name="contentId">Id of the content</param>
        /// <param name="specTypeId">Specification Type Id</param>
        /// <returns></returns>
        public Specification GetSpecification(ContentType contentType, int contentId, int specTypeId)
        {
            Database db = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand("publicProduct_GetSpecificationByContentTypeIdContentIdSpecTypeIdDetail");
            db.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)contentType);
            db.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);
            db.AddInParameter(dbCommand, "specTypeId", DbType.Int32, specTypeId);

            Specification specification = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                // Every row is read, but each one replaces the previous instance, so when the
                // procedure returns several rows the last one wins; with no rows the result stays
                // null.
                while (reader.Read())
                {
                    specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                }
            }
            return specification;
        }

        /// <summary>
        /// Deletes all specifications tied to the given site in one call.
        /// </summary>
        public void DeleteSpecificationListBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_DeleteSpecificationBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Get specification for specified content type, content id and specification type
        /// </summary>
        /// <param name="contentType">content type of the content</param>
        /// <param name="contentId">Id of the content</param>
        /// <param name="specificationType">Specification Type</param>
        /// <returns></returns>
        public Specification GetSpecification(ContentType contentType, int contentId, string specificationType)
        {
            Database db = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand("publicProduct_GetSpecificationByContentTypeIdContentIdSpecificationTypeDetail");
            db.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)contentType);
            db.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);
            db.AddInParameter(dbCommand, "specificationType", DbType.String, specificationType);

            Specification specification = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                // Only the first row is taken and any further rows are ignored; with no rows the
                // method returns null.
                if (reader.Read())
                {
                    specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                }
            }
            return specification;
        }

        /// <summary>
        /// Select the list of specifications linked to the specified content type and the content
        /// </summary>
        /// <param name="productIdValues">productId values delimited by comma</param>
        /// <param name="specificationTypeIdValues">specificationTypeIdValues delimited by comma</param>
        /// <returns>A specifications object which holss collection of all specification objects</returns>
        public SpecificationCollection GetSpecifications(string productIdValues, string specificationTypeIdValues)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicProduct_GetSpecificationByProductIdValuesSpecTypeIdValuesList");
            // Both arguments are comma-delimited id lists passed as single strings, and the
            // procedure splits them itself.
            db.AddInParameter(dbCommand, "productIdValues", DbType.String, productIdValues);
            db.AddInParameter(dbCommand, "specificationTypeIdValues", DbType.String, specificationTypeIdValues);
            SpecificationCollection specificationCollection = new SpecificationCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Specification specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                    specificationCollection.Add(specification);
                }
            }
            return specificationCollection;
        }

        /// <summary>
        /// Select the list of specification linked to the specified content type and list of content ids
        /// </summary>
        /// <param name="contentType">Content type linked to content e.g. product/sku</param>
        /// <param name="contentIds">ContentId values delimited by comma</param>
        /// <returns>A specifications object which holss collection of all specification objects</returns>
        public SpecificationCollection GetSpecificationsByContentTypeAndContentIds(ContentType contentType, string contentIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicProduct_GetSpecificationByContentTypeIdContentIdsList");
            db.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)contentType);
            db.AddInParameter(dbCommand, "contentIds", DbType.String, contentIds);
            SpecificationCollection specificationCollection = new SpecificationCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Specification specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                    specificationCollection.Add(specification);
                }
            }
            return specificationCollection;
        }

        /// <summary>
        /// Select the SKU specifications of given product-ids
        /// </summary>
        /// <param name="productIds">Comma Separated ProductId</param>
        /// <returns>A specifications object which holds collection of all specification objects</returns>
        public Dictionary<int, SpecificationCollection> GetSpecificationsOfProducts(string productIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicProduct_GetSpecificationByProductIdsList");
            db.AddInParameter(dbCommand, "productIds", DbType.String, productIds);
            Dictionary<int, SpecificationCollection> specifications = new Dictionary<int, SpecificationCollection>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Specification specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                    // Rows are grouped by content id, creating the collection the first time an id
                    // is seen, so every product with at least one row gets exactly one collection
                    // and products with no rows have no key at all.
                    if (specifications.ContainsKey(specification.ContentId))
                    {
                        specifications[specification.ContentId].Add(specification);
                    }
                    else
                    {
                        specifications[specification.ContentId] = new SpecificationCollection();
                        specifications[specification.ContentId].Add(specification);
                    }
                }
            }
            return specifications;
        }

        /// <summary>
        /// Get the Specification Collection Counter for Common Specification
        /// </summary>
        /// <param name="productIds">Comma Separated ProductId</param>
        /// <param name="productCount">Total Count of Product</param>
        /// <returns></returns>
        public SpecificationCollection GetCommonSpecifications(string productIds, int productCount)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("publicProduct_GetCommonSpecificationDetail");
            
            database.AddInParameter(dbCommand, "productIds", DbType.String, productIds);
            database.AddInParameter(dbCommand, "productCount", DbType.Int32, productCount);
            database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)ContentType.Product);
            SpecificationCollection specificationCollection = new SpecificationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Specification specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                    specificationCollection.Add(specification);
                }
            }
            return specificationCollection;
        }
        /// <summary>
        /// Gets SKU specifications of one specification type for a comma-separated list of
        /// products, always with the Product content type.
        /// </summary>
        public SpecificationCollection GetSpecifications(int specificationTypeId, string productIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminProduct_GetSKUSpecificationList");

            database.AddInParameter(dbCommand, "productIds", DbType.String, productIds);
            // This parameter name carries its "@" prefix while the others here do not, so the
            // exact string must match the name the procedure declares.
            database.AddInParameter(dbCommand, "@selectedSpecTypeId", DbType.Int32, specificationTypeId);
            database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)ContentType.Product);
            SpecificationCollection specificationCollection = new SpecificationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Specification specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                    specificationCollection.Add(specification);
                }
            }
            return specificationCollection;
        }


        /// <summary>
        /// Gets the specifications of the listed products that the procedure reports as absent from
        /// the given parent product.
        /// </summary>
        public SpecificationCollection GetSpecificationsNotInParent(int parentProductId, string productIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("publicProduct_GetSpecificationsNotInParent");
            
            database.AddInParameter(dbCommand, "parentProductId", DbType.Int32, parentProductId);
            database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)ContentType.Product);
            database.AddInParameter(dbCommand, "productIds", DbType.String, productIds);
            SpecificationCollection specificationCollection = new SpecificationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Specification specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                    specificationCollection.Add(specification);
                }
            }
            return specificationCollection;
        }

        /// <summary>
        /// Select the list of specification linked to the specified content type and the content
        /// </summary>
        /// <param name="contentType">Type of content e.g.: Product</param>
        /// <param name="contentIdValues">Csv of contentIds linked to the content type</param>
        /// <param name="specificationType">Specification Type</param>
        /// <param name="siteId">Site ID</param>
        /// <returns>A specifications object which holds collection of all specification objects</returns>
        public Dictionary<int, Specification> GetSpecifications(ContentType contentType, string contentIdValues, string specificationType, int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminProduct_GetSpecificationListByContentTypeIdContentIdValuesSpecificationType");
            Dictionary<int, Specification> specificationCollection = new Dictionary<int, Specification>();
            database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(dbCommand, "contentIdValues", DbType.String, contentIdValues);
            database.AddInParameter(dbCommand, "specificationType", DbType.String, specificationType);
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Specification specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                    // Keyed by content id, so a later row for the same content overwrites an
                    // earlier one and each content keeps only its last returned specification.
                    specificationCollection[specification.ContentId] = specification;
                }
            }
            return specificationCollection;
        }

        /// <summary>
        /// Select the list of specification linked to the specified content type and the content
        /// </summary>
        /// <param name="contentType">Content type linked to content e.g. product/sku</param>
        /// <param name="contentIdList">ContentId csv/const</param>
        /// <returns>A specifications object which holss collection of all specification objects</returns>
        public Dictionary<int,SpecificationCollection> GetContentSpecificationsByContentTypeContentIdList(ContentType contentType,ContentType itemContentType,int categoryId, string contentIdList)
        {
            // The item content ids are passed as a single string and the procedure splits them;
            // the result is grouped by content id.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminProduct_GetContentSpecificationsByContentTypeContentIdList");
            Dictionary<int, SpecificationCollection> specificationCollection = new Dictionary<int, SpecificationCollection>();
            db.AddInParameter(dbCommand, "contentType", DbType.Int32, (int)contentType);
            db.AddInParameter(dbCommand, "itemContentIdList", DbType.String, contentIdList);
            db.AddInParameter(dbCommand, "itemContentType", DbType.Int32, (int)itemContentType);
            db.AddInParameter(dbCommand, "categoryId", DbType.Int32, categoryId);

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Specification specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                    // A collection is created the first time each content id appears; after that,
                    // rows for that id are appended in reader order.
                    if (!specificationCollection.ContainsKey(specification.ContentId))
                        specificationCollection.Add(specification.ContentId, new SpecificationCollection());
                    specificationCollection[specification.ContentId].Add(specification);
                }
            }
            
            return specificationCollection;
        }

        /// <summary>
        /// Returns one page of specifications newer than the last batch time stamp, bounded by
        /// startIndex and endIndex, with TotalCount set to the full match count rather than the
        /// page size.
        /// </summary>
        public SpecificationCollection GetNewSpecificationList(DateTime lastBatchTimeStamp, string specTypeIds, int startIndex, int endIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicProduct_GetNewSpecificationList");
            database.AddInParameter(command, "@specTypeIds", DbType.String, specTypeIds);
            database.AddInParameter(command, "@timeStamp", DbType.DateTime, lastBatchTimeStamp);
            database.AddInParameter(command, "@startIndex", DbType.Int32, startIndex);
            database.AddInParameter(command, "@endIndex", DbType.Int32, endIndex);
            // Output parameter carrying the total number of matching rows across all pages, so a
            // batch job can tell how many pages remain; its size of 4 matches a 32-bit integer.
            database.AddOutParameter(command, "@totalCount", DbType.Int32, 4);
            SpecificationCollection specificationCollection = new SpecificationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Specification specification = new Specification();
                    PopulateEntityFromReader(reader, specification);
                    specificationCollection.Add(specification);
                }
            }
            // The output count is only readable after the reader is disposed, since ADO.NET fills
            // output parameters once the result set is closed; moving this line inside the using
            // block would read a value that is not yet set.
            specificationCollection.TotalCount = (int)database.GetParameterValue(command, "@totalCount");
            return specificationCollection;
        }

        /// <summary>
        /// Marks products as content-modified according to their specifications, using the last run
        /// date of the scheduled task as the cut-off.
        /// </summary>
        public void UpdateProductContentModified(DateTime? taskLastRunDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedBySpecification");
            // A null date is sent as DBNull, because ADO.NET does not accept a null reference as a
            // parameter value and needs DBNull to pass SQL NULL.
            database.AddInParameter(command, "taskLastRunDate", DbType.DateTime, taskLastRunDate.HasValue ? taskLastRunDate.Value : (object)DBNull.Value);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Update a Specification based on the given specification id( specification id primary key of specification table)
        /// based on the given specification
        /// </summary>
        /// <param name="specificationId">Specification Id</param>
        /// <param name="specification">Specification value</param>
        /// <returns>The row count returned by the stored procedure.</returns>
        public int UpdateSpecificationValueBySpecificationId(int specificationId, string specification)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSpecification_UpdateSpecificationValue");
            database.AddInParameter(command, "specificationId", DbType.Int32, specificationId);
            database.AddInParameter(command, "specificationValue", DbType.String, specification);
            database.AddOutParameter(command, "rowCount", DbType.Int32, 4);
            database.ExecuteNonQuery(command);
            // The row count comes from the procedure's output parameter and not from
            // ExecuteNonQuery's return value, so it reflects what the procedure itself reports.
            return (int)database.GetParameterValue(command, "rowCount");
        }
    }
}

/*
 * Stores which vendors are attached to a product and in which roles, as the manufacturer, seller,
 * quote and lead flags, on top of BaseDao's stored-procedure create, read, update and delete. The
 * overrides supply procedure names and translate between the six vendor columns and command
 * parameters, and every reading method passes its rows through the same PopulateEntityFromReader.
 * Save always flags the product as content-modified before saving, while
 * SaveWithContentModifiedStatus lets the caller skip that flag. Other methods read vendor links by
 * product, by vendor or by id lists, group them per product, move or compare products between two
 * vendors, and run batch status and scheduler updates, each with a fresh database and one
 * stored-procedure command.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using Collections;
    using Entities;
    using Interception;
    using Interfaces;
    using Microsoft.Practices.EnterpriseLibrary.Data;

	[Interceptor(typeof(MelraDex.Core.Caching.CachingInterceptor))]
    public sealed class ProductVendorDao : BaseDao<ProductVendor>, IProductVendorDao
    {
        /// <summary>
        /// Stored procedure names handed to BaseDao for insert, select, update and delete.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProductVendor"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetProductVendorDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProductVendor"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProductVendor"; }
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductVendor entity)
        {
            // Base parameters first, then the product and vendor ids and the four flags; names
            // must match the insert and update procedures' parameters.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
            db.AddInParameter(command, "vendorId", DbType.Int32, entity.VendorId);
            db.AddInParameter(command, "isManufacturer", DbType.Boolean, entity.IsManufacturer);
            db.AddInParameter(command, "isSeller", DbType.Boolean, entity.IsSeller);
            db.AddInParameter(command, "showGetQuote", DbType.Boolean, entity.ShowGetQuote);
            db.AddInParameter(command, "leadEnabled", DbType.Boolean, entity.LeadEnabled);
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductVendor entity)
        {
            // Every reading method in this class relies on the base columns plus these six being
            // present in its procedure's result set.
            base.PopulateEntityFromReader(reader, entity);
            entity.ProductId = reader.GetInt32("product_id");
            entity.VendorId = reader.GetInt32("vendor_id");
            entity.IsManufacturer = reader.GetBoolean("is_manufacturer");
            entity.IsSeller = reader.GetBoolean("is_seller");
            entity.ShowGetQuote = reader.GetBoolean("show_get_quote");
            entity.LeadEnabled = reader.GetBoolean("lead_enabled");
        }

        /// <summary>
        /// Saving through this override always marks the product as content-modified, whatever
        /// changed on the vendor link.
        /// </summary>
        public override void Save(ProductVendor entity)
        {
            DaoFactory factory = new DaoFactory();
            IProductDao productDao = factory.CreateDao<IProductDao>();
            // The id goes over as its decimal string. The flag is set before the base save, and
            // nothing here reverts it if that save fails.
            productDao.UpdateProductContentModifiedStatus(entity.ProductId.ToString(), true);
            base.Save(entity);
        }

        /// <summary>
        /// Saves the product vendor with content modified status.
        /// </summary>
        /// <param name="productVendor">The product vendor.</param>
        /// <param name="contentModified">if set to <c>true</c> [content modified].</param>
        public void SaveWithContentModifiedStatus(ProductVendor productVendor, bool contentModified)
        {
            // The factory and product DAO are created even when contentModified is false and no
            // flag update follows.
            DaoFactory factory = new DaoFactory();
            IProductDao productDao = factory.CreateDao<IProductDao>();
            if (contentModified)
            {
                productDao.UpdateProductContentModifiedStatus(productVendor.ProductId.ToString(), true);
            }
            // Calls base.Save rather than Save, because this class's own Save override would set
            // the content-modified flag regardless of contentModified.
            base.Save(productVendor);
        }

        /// <summary>
        /// Gets the product vendors by product id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        public ProductVendorCollection GetProductVendorsByProductId(int productId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductVendorByProductIdList");

            // The procedure's parameter is named "id", not "productId" as elsewhere; the name here
            // must match the procedure's.
            db.AddInParameter(command, "id", DbType.Int32, productId);

            ProductVendorCollection collection = new ProductVendorCollection();

            // Rows are added in reader order; no matching vendors gives an empty collection, never
            // null.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductVendor entity = new ProductVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes the product vendor list by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteProductVendorListBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_DeleteProductVendorBySiteIdList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            // The affected row count is discarded; nothing is returned to show how many links were
            // deleted.
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the product vendor.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="vendorId">The vendor id.</param>
        public ProductVendor GetProductVendor(int productId, int vendorId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductVendorByProductIdVendorIdDetail");

            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

            // Stays null when no link exists for the given product and vendor pair, so callers
            // must check for null.
            ProductVendor entity = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is read; any further rows for the pair are ignored.
                if (reader.Read())
                {
                    entity = new ProductVendor();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Gets the product vendors.
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        public ProductVendorCollection GetProductVendors(string productIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductVendorByProductIdsList");

            // The id list is sent as a single string; parsing it is up to the stored procedure.
            db.AddInParameter(command, "productIds", DbType.String, productIds);

            ProductVendorCollection collection = new ProductVendorCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductVendor entity = new ProductVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the product vendors by vendor id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        public ProductVendorCollection GetProductVendorsByVendorId(int vendorId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductVendorByVendorIdList");

            // Reads every link for one vendor; the result set uses the same six-column mapping as
            // the product-side lookups.
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

            ProductVendorCollection collection = new ProductVendorCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new ProductVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the product vendors by vendor id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="batchSize">Size of the batch.</param>
        public ProductVendorCollection GetProductVendorByVendorIdBatchSize(int vendorId, bool enabledStatus, int? batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductVendorByVendorIdBatchSize");

            // enabledStatus and batchSize go to the procedure unchanged. A null batchSize is boxed
            // as a null reference, and how it and enabledStatus select rows is decided in the
            // procedure.
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "enabledStatus", DbType.Boolean, enabledStatus);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            ProductVendorCollection collection = new ProductVendorCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductVendor entity = new ProductVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the product vendors by vendor ids.
        /// </summary>
        /// <param name="vendorIds">The vendor ids.</param>
        public ProductVendorCollection GetProductVendorsByVendorIds(string vendorIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductVendorByVendorIds");

            // Vendor ids are sent as one string, in the same single-parameter form as the product
            // id lists.
            db.AddInParameter(command, "vendorIds", DbType.String, vendorIds);

            ProductVendorCollection collection = new ProductVendorCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductVendor entity = new ProductVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the product vendors.
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        public Dictionary<int, ProductVendorCollection> GetProductVendorsForProducts(string productIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductVendorsByProductIdsList");

            db.AddInParameter(command, "productIds", DbType.String, productIds);

            // A product with no vendor rows gets no key, so callers should use ContainsKey or
            // TryGetValue rather than the indexer.
            Dictionary<int, ProductVendorCollection> dictionary = new Dictionary<int, ProductVendorCollection>();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductVendor entity = new ProductVendor();
                    PopulateEntityFromReader(reader, entity);

                    // Groups rows by product: rows for products 3, 7, 3 give key 3 holding two
                    // vendors and key 7 holding one, each list in reader order.
                    if (!dictionary.ContainsKey(entity.ProductId))
                    {
                        dictionary.Add(entity.ProductId, new ProductVendorCollection());
                    }

                    dictionary[entity.ProductId].Add(entity);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Updates the product enabled status by vendor.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="vendorStatus">if set to <c>true</c> [vendor status].</param>
        /// <param name="batchSize">Size of the batch.</param>
        public void UpdateProductEnabledStatusByVendor(int vendorId, bool vendorStatus, int? batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductStatusByVendorId");

            // The same vendorId and batchSize shape as GetProductVendorByVendorIdBatchSize. The
            // affected row count is discarded, so callers cannot tell from here how many products
            // changed.
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "vendorStatus", DbType.Boolean, vendorStatus);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Updates the vendor products.
        /// </summary>
        /// <param name="targetVendorId">The target vendor id.</param>
        /// <param name="sourceVendorId">The source vendor id.</param>
        public void UpdateVendorProducts(int targetVendorId, int sourceVendorId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminVendor_UpdateVendorProducts");

            // The two ids go to distinct target and source parameters, so swapping the arguments
            // swaps which vendor the procedure treats as the target.
            db.AddInParameter(command, "targetVendorId", DbType.Int32, targetVendorId);
            db.AddInParameter(command, "sourceVendorId", DbType.Int32, sourceVendorId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the common seller vendor products for target vendor.
        /// </summary>
        /// <param name="targetVendorId">The target vendor id.</param>
        /// <param name="sourceVendorId">The source vendor id.</param>
        public ProductVendorCollection GetCommonSellerVendorProductsForTargetVendor(int targetVendorId, int sourceVendorId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminVendor_GetCommonSellerVendorProductsForTargetVendor");

            // Takes the same two ids in the same order as the source-vendor variant below; only
            // the stored procedure differs, and rows are mapped the same way.
            db.AddInParameter(command, "targetVendorId", DbType.Int32, targetVendorId);
            db.AddInParameter(command, "sourceVendorId", DbType.Int32, sourceVendorId);

            ProductVendorCollection collection = new ProductVendorCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductVendor entity = new ProductVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the common seller vendor products for source vendor.
        /// </summary>
        /// <param name="targetVendorId">The target vendor id.</param>
        /// <param name="sourceVendorId">The source vendor id.</param>
        public ProductVendorCollection GetCommonSellerVendorProductsForSourceVendor(int targetVendorId, int sourceVendorId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminVendor_GetCommonSellerVendorProductsForSourceVendor");

            // Mirror of the target-vendor lookup: same parameters and mapping, a different
            // procedure.
            db.AddInParameter(command, "targetVendorId", DbType.Int32, targetVendorId);
            db.AddInParameter(command, "sourceVendorId", DbType.Int32, sourceVendorId);

            ProductVendorCollection collection = new ProductVendorCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductVendor entity = new ProductVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the manufacturers.
        /// </summary>
        /// <param name="productIds">The productIds.</param>
        public ProductVendorCollection GetManufacturers(string productIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductManufacturerByProductIdsList");

            // Because rows go through the shared mapping, this procedure must return full
            // product-vendor rows, not vendor ids alone.
            db.AddInParameter(command, "productIds", DbType.String, productIds);

            ProductVendorCollection collection = new ProductVendorCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductVendor entity = new ProductVendor();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Updates the product content modified.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        public void UpdateProductContentModified(System.Nullable<System.DateTime> taskLastRunDate)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductToVendor");

            // Null becomes DBNull.Value; the object cast is needed because DateTime and DBNull
            // share no type for the conditional.
            db.AddInParameter(command, "taskLastRunDate", DbType.DateTime, taskLastRunDate != null ? (object)taskLastRunDate.Value : System.DBNull.Value);

            db.ExecuteNonQuery(command);
        }
    }
}

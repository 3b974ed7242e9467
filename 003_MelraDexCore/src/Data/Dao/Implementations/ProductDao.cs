/*
 * Maps products between the database and Product entities, entirely through stored procedures and,
 * in two places, query text built by a query builder. Two shared hooks do the mapping.
 * PopulateParametersFromEntity turns an entity into command parameters for the save and restore
 * paths. PopulateEntityFromReader turns each result row into a Product for nearly every read
 * method. Each method creates its own Database through DatabaseFactory.CreateDatabase, builds and
 * runs one command and returns, so the class keeps no state between calls. Paged reads return a
 * ProductCollection whose TotalCount comes from an output parameter, and the display-status
 * updates repeat one procedure until it reports no rows left.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Dto.Sync.ProductSync;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Utility;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Holds no fields, so concurrent calls share nothing through this class; the attribute
    /// attaches CachingInterceptor to the type.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class ProductDao : BaseDao<Product>, IProductDao
    {
        #region Stored procedure names
        /// <summary>
        /// These four overrides give BaseDao&lt;Product&gt; its procedure names; the insert and
        /// update names are also read directly by SaveWithContentModifiedStatus, so renaming a
        /// procedure here changes both the base path and that method.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProduct"; }
        }
        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetProductDetail"; }
        }
        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProduct"; }
        }
        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProduct"; }
        }
        #endregion

        #region Base Overrides
        /// <summary>
        /// Builds the product column parameters shared by inserts, updates and restores;
        /// SaveWithContentModifiedStatus and RestoreProductFromMongo call it and then add their own
        /// extra parameters, so a column added here reaches all three procedures at once.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Product entity)
        {
            // The base call runs before any product column is added, so whatever parameters
            // BaseDao adds come first on the command and are not repeated here.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "productName", DbType.String, entity.Name);
            db.AddInParameter(command, "rank", DbType.Int32, entity.Rank);
            db.AddInParameter(command, "hasImage", DbType.Boolean, entity.HasImage);
            db.AddInParameter(command, "catalogNumber", DbType.String, entity.CatalogNumber);
            // ProductType and Status are enums, so they are cast to their underlying int to match
            // the Int32 parameter type; the same numbers are cast back to the enums in
            // PopulateEntityFromReader.
            db.AddInParameter(command, "productType", DbType.Int32, (int)entity.ProductType);
            db.AddInParameter(command, "status", DbType.Int32, (int)entity.Status);
            db.AddInParameter(command, "hasRelated", DbType.Boolean, entity.HasRelated);
            db.AddInParameter(command, "hasModel", DbType.Boolean, entity.HasModel);
            db.AddInParameter(command, "completeness", DbType.Int32, entity.Completeness);
            // The four flag values are 64-bit, which is why they use DbType.Int64 rather than
            // Int32.
            db.AddInParameter(command, "flag1", DbType.Int64, entity.Flag1);
            db.AddInParameter(command, "flag2", DbType.Int64, entity.Flag2);
            db.AddInParameter(command, "flag3", DbType.Int64, entity.Flag3);
            db.AddInParameter(command, "flag4", DbType.Int64, entity.Flag4);
            db.AddInParameter(command, "searchRank", DbType.Double, entity.SearchRank);
            db.AddInParameter(command, "searchContentModified", DbType.Boolean, entity.SearchContentModified);            
            db.AddInParameter(command, "hidden", DbType.Boolean, entity.Hidden);
            db.AddInParameter(command, "businessValue", DbType.Int32, entity.BusinessValue);
            db.AddInParameter(command, "ignoreInRapid", DbType.Boolean, entity.IgnoreInRapid);
            db.AddInParameter(command, "showInMatrix", DbType.Boolean, entity.ShowInMatrix);
            db.AddInParameter(command, "showDetailPage", DbType.Boolean, entity.ShowDetailPage);
            db.AddInParameter(command, "defaultRank", DbType.Int32, entity.DefaultRank);
            db.AddInParameter(command, "defaultSearchRank", DbType.Double, entity.DefaultSearchRank);
        }
        /// <summary>
        /// Every row-to-entity conversion in this class funnels through here, so every procedure
        /// whose rows are read this way must return every column named below, even when the caller
        /// keeps only one field such as Name.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Product entity)
        {
            // The base runs first to fill the fields it owns, and the product-specific columns are
            // read after it.
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetInt32("site_id");
            entity.Name = reader.GetString("product_Name");
            entity.Rank = reader.GetInt32("rank");
            entity.HasImage = reader.GetBoolean("has_image");
            entity.CatalogNumber = reader.GetString("catalog_number");
            // The integer is cast straight to the enum with no range check; C# accepts a value
            // that matches no named member, so an unknown code from the database arrives as an
            // unnamed enum value rather than an error.
            entity.ProductType = (ProductType)reader.GetInt32("product_type");
            entity.Status = (Status)reader.GetInt32("status");
            entity.HasRelated = reader.GetBoolean("has_related");
            entity.HasModel = reader.GetBoolean("has_model");
            entity.Completeness = reader.GetInt32("completeness");
            entity.Flag1 = reader.GetInt64("flag1");
            entity.Flag2 = reader.GetInt64("flag2");
            entity.Flag3 = reader.GetInt64("flag3");
            entity.Flag4 = reader.GetInt64("flag4");
            entity.SearchRank = reader.GetDouble("search_rank");
            entity.SearchContentModified = reader.GetBoolean("search_content_modified");
            entity.Hidden = reader.GetBoolean("hidden");
            entity.BusinessValue = reader.GetInt32("business_value");
            entity.IgnoreInRapid = reader.GetBoolean("ignore_in_rapid");
            entity.ShowInMatrix = reader.GetBoolean("show_in_matrix");
            entity.ShowDetailPage = reader.GetBoolean("show_detail_page");
            entity.DefaultRank = reader.GetInt32("default_rank");
            entity.DefaultSearchRank = reader.GetDouble("default_search_rank");
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Saves a product either as a new row or over an existing one and also sends the caller's
        /// contentModified flag, which the plain entity parameters do not carry; afterwards the
        /// entity holds the key and timestamps the database produced.
        /// </summary>
        public void SaveWithContentModifiedStatus(Product entity, bool contentModified)
        {
            Database db = DatabaseFactory.CreateDatabase();

            // determine which stored procedure (save/update) to use
            string procedureName;
            // Zero marks an unsaved entity; any other Id, including a negative one, takes the
            // update branch.
            if (entity.Id == 0)
            {
                procedureName = InsertStoredProcedureName;
                DbCommand saveCommand = db.GetStoredProcCommand(procedureName);

                // The insert path adds the entity columns first and then the extra contentModified
                // input and the two outputs, id and created, which the procedure fills in.
                PopulateParametersFromEntity(db, saveCommand, entity);
                db.AddInParameter(saveCommand, "contentModified", DbType.Boolean, contentModified);
                db.AddOutParameter(saveCommand, "id", DbType.Int32, 4);
                db.AddOutParameter(saveCommand, "created", DbType.DateTime, 2);

                // The insert runs with ExecuteNonQuery because it returns no rows; its results
                // come back only through the id and created output parameters.
                db.ExecuteNonQuery(saveCommand);

                // set the entity id and modified properties after the save
                entity.Id = (int)db.GetParameterValue(saveCommand, "id");
                // Created comes from the database and Modified is copied from it, so a freshly
                // inserted entity has equal timestamps; unboxing throws InvalidCastException if
                // the procedure leaves id or created as DBNull.
                entity.Created = (DateTime)db.GetParameterValue(saveCommand, "created");
                entity.Modified = entity.Created;
            }
            else
            {
                // The update path sends the existing Id as input instead of reading one back, and
                // it returns only a modified timestamp, so Created on the entity is left as the
                // caller had it.
                procedureName = UpdateStoredProcedureName;
                DbCommand updateCommand = db.GetStoredProcCommand(procedureName);

                db.AddInParameter(updateCommand, "id", DbType.Int32, entity.Id);
                db.AddInParameter(updateCommand, "contentModified", DbType.Boolean, contentModified);
                db.AddOutParameter(updateCommand, "modified", DbType.DateTime, 2);
                // On updates the entity columns are added after id, contentModified and the
                // modified output, the reverse of the insert order.
                PopulateParametersFromEntity(db, updateCommand, entity);
                db.ExecuteNonQuery(updateCommand);

                // set the modified properties after the save
                entity.Modified = (DateTime)db.GetParameterValue(updateCommand, "modified");               
            }
        }

        #region Readers

        /// <summary>
        /// This is the row loop every collection reader here repeats: run the procedure, wrap the
        /// reader in NullableDataReader, build one Product per row and add it. No rows give an
        /// empty collection, never null, and the using block closes the reader before the
        /// collection is returned.
        /// </summary>
        public ProductCollection GetProductsByCategoryId(int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByCategoryIdList");
            db.AddInParameter(command, "id", DbType.Int32, categoryId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Returns null when no row comes back; if several rows come back, each replaces the
        /// previous one, so the last row wins.
        /// </summary>
        public Product GetProductByCategoryId(int categoryId, int productId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Reuses the category list procedure and adds a productId parameter to it; the
            // procedure narrows the rows itself, since this method only keeps the final row it
            // sees.
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByCategoryIdList");
            db.AddInParameter(command, "id", DbType.Int32, categoryId);
            db.AddInParameter(command, "productId", DbType.Int32, productId);

            Product product = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    product = new Product();
                    PopulateEntityFromReader(reader, product);
                }
            }

            return product;
        }

        /// <summary>
        /// Same row loop as GetProductsByCategoryId but through the procedure restricted to enabled
        /// category associations; only the procedure name differs.
        /// </summary>
        public ProductCollection GetProductsByCategoryIdWithEnabledAssociation(int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByCategoryIdWithEnabledCategoryAssociationList");
            db.AddInParameter(command, "id", DbType.Int32, categoryId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Reads at most one row with an if, not a loop, so extra rows are ignored and null means
        /// the category returned none.
        /// </summary>
        public Product GetGenericProductByCategoryId(int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetGenericProductByCategoryIdDetail");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            Product product = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    product = new Product();
                    PopulateEntityFromReader(reader, product);
                }
            }

            return product;
        }

        /// <summary>
        /// Paged by inclusive-looking row bounds plus a site and a string of option ids; the
        /// procedure also reports the full match count through totalRowCount, which becomes
        /// TotalCount.
        /// </summary>
        public ProductCollection GetProductsByOptionIdList(int siteId, string optionIds, int startRowIndex, int endRowIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductByOptionIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "searchOptionIds", DbType.String, optionIds);
            db.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
            db.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);
            db.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            // The output value is read after the using block on purpose: with ADO.NET data
            // readers, output parameters are filled in only once the reader has been closed, so
            // reading it inside the loop would see no value yet.
            products.TotalCount = (int?)db.GetParameterValue(command, "totalRowCount");
            return products;
        }

        /// <summary>
        /// Paging here uses pageSize and pageIndex instead of start and end rows, and the sort
        /// column and direction are passed as free strings for the procedure to interpret.
        /// </summary>
        public ProductCollection GetAllProductsByVendorId(int siteId, int vendorId, string sortBy, string sortOrder, int pageSize, int pageIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductByVendorIdListWithSorting");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "sortBy", DbType.String, sortBy);
            db.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            products.TotalCount = (int?)db.GetParameterValue(command, "totalRowCount");
            return products;
        }

        /// <summary>
        /// productStatus is passed as a raw int here, while GetProductCountByVendorId casts a
        /// ProductStatus enum; a caller wanting matching pages and counts must pass the same
        /// numeric status to both.
        /// </summary>
        public ProductCollection GetProductsByVendorId(int siteId, int vendorId, string sortBy, string sortOrder, int pageSize, int pageIndex, int productStatus)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductByVendorIdRankListWithSorting");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "sortBy", DbType.String, sortBy);
            db.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(command, "productStatus", DbType.Int32, productStatus);
            db.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            products.TotalCount = (int?)db.GetParameterValue(command, "totalRowCount");
            return products;
        }

        /// <summary>
        /// Same paged, sorted vendor query as the method above but filtered by an enabled flag
        /// instead of a status code.
        /// </summary>
        public ProductCollection GetProductsEnabledByVendorId(int siteId, int vendorId, string sortBy, string sortOrder, int pageSize, int pageIndex, bool enabled)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductByVendorIdListEnabledWithSorting");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "sortBy", DbType.String, sortBy);
            db.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(command, "enabled", DbType.Boolean, enabled);
            db.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            products.TotalCount = (int?)db.GetParameterValue(command, "totalRowCount");
            return products;
        }

        /// <summary>
        /// Unpaged vendor list with no total; TotalCount is left at whatever ProductCollection
        /// starts with.
        /// </summary>
        public ProductCollection GetProductsByVendorId(int vendorId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByVendorIdList");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Returns every product for the site in one call and also sets TotalCount from an output
        /// named totalCount rather than totalRowCount, so the output name must match the procedure
        /// each method calls.
        /// </summary>
        public ProductCollection GetProductsBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductBySiteId");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            products.TotalCount = (int?)db.GetParameterValue(command, "totalCount");
            return products;
        }

        /// <summary>
        /// This gets the list of products for a particular category. 
        /// Differs from the other version in that this method ensures that only ONE product is returned for 
        /// a particular vendor.
        /// </summary>
        public ProductCollection GetProductsWithMinimizeVendors(int categoryId, int vendorId)
        {
            // One product per vendor is a rule of the procedure; this method applies no filtering
            // of its own and just materialises every row returned.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByCategoryIdVendorIdList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// ExecuteScalar returns the first column of the first row; the (int) unbox throws if that
        /// value is not a boxed Int32, and a procedure returning no rows gives null, which also
        /// throws here.
        /// </summary>
        public int GetProductCountByCategoryId(int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductCountByCategoryId");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            return (int)db.ExecuteScalar(command);
        }

        /// <summary>
        /// Same scalar pattern as the category count, keyed by site instead.
        /// </summary>
        public int GetProductCountBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductCountBySiteId");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            return (int)db.ExecuteScalar(command);
        }

        /// <summary>
        /// A name search for one site with several optional filters; a nullable argument without a
        /// value is passed through as is, so the procedure decides whether a missing value means no
        /// filter.
        /// </summary>
        public ProductCollection GetProductsBySiteIdLikeProductName(int siteId, string value, bool? isEnabled,
            int? categoryId, int selectLimit, int? status, bool? excludeParent, bool? excludeParentChild, int? vendorId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductsBySiteIdLikeProductName");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "value", DbType.String, value);
            db.AddInParameter(command, "isEnabled", DbType.Boolean, isEnabled);
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "selectLimit", DbType.Int32, selectLimit);
            db.AddInParameter(command, "status", DbType.Int32, status);
            // Both exclude flags are bool? values but are declared as DbType.Int32, so they reach
            // the procedure as integers.
            db.AddInParameter(command, "excludeParent", DbType.Int32, excludeParent);
            db.AddInParameter(command, "excludeParentChild", DbType.Int32, excludeParentChild);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Fetches one batch of modified products for the site; batchSize bounds the batch inside
        /// the procedure, and repeated calls only progress if the procedure changes which rows
        /// count as modified.
        /// </summary>
        public ProductCollection GetModifiedProducts(int siteId, int batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductBySiteIdBatchSizeModifiedList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Batch reader like GetModifiedProducts, but selects products whose specification data
        /// changed.
        /// </summary>
        public ProductCollection GetModifiedProductSpecifications(int siteId, int batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductBySiteIdBatchSizeModifiedSpecificationList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Plain row-range page for a site with no output total, unlike the other paged readers.
        /// </summary>
        public ProductCollection GetProducts(int siteId, int startRowIndex, int endRowIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductBySiteIdStartIndexEndIndexList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
            db.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }
        #endregion Readers

        #region Delete

        /// <summary>
        /// Deletes through a site-wide procedure in one call and reports nothing back; any row
        /// count is discarded by ExecuteNonQuery's ignored return value.
        /// </summary>
        public void DeleteProductListBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_DeleteProductBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }
        #endregion Delete

        #region QuickOrder/Global Search related methods

        /// <summary>
        /// Gets a list of products based on various parameters. (Used for quick order/global search)
        /// </summary>
        public ProductCollection GetProductsForCategory(int categoryId, int? vendorId, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds, int sortBySpecificationTypeId, string sortOrderBy)
        {
            // Category page for quick order and global search, combining vendor, sort, location
            // and vendor-filter criteria; only the page of rows and the total come back.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByCategoryIdPageList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            // vendorId is nullable, so a missing vendor is passed through for the procedure to
            // treat as unfiltered or not as it chooses.
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddInParameter(command, "sortBy", DbType.String, sortBy);
            db.AddOutParameter(command, "total", DbType.Int32, 4);
            // A GeoLocation is always sent as four 64-bit country flag words, and the same four
            // names recur in every location-aware method below.
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);
            db.AddInParameter(command, "filterVendorIds", DbType.String, filterVendorIds);
            //for sort order
            db.AddInParameter(command, "sortBySpecificationTypeId", DbType.Int32, sortBySpecificationTypeId);
            db.AddInParameter(command, "sortOrderBy", DbType.String, sortOrderBy);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            // total is declared earlier, between the input parameters; it is still read only after
            // the reader closes.
            products.TotalCount = (int?)db.GetParameterValue(command, "total");
            return products;
        }

        /// <summary>
        /// Gets the list of modified products for populating the product vendor indexes.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">Size of the batch.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetProductListByModifiedProductVendors(int siteId, int batchSize)
        {
            // Batch reader for products whose vendor links changed, used to refresh vendor indexes
            // per its summary.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductBySiteIdBatchSizeModifiedProductVendorList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Batch reader for products whose tags changed, with the same siteId and batchSize
        /// contract as the other modified-batch readers.
        /// </summary>
        public ProductCollection GetProductListByModifiedTags(int siteId, int batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductBySiteIdBatchSizeModifiedTagList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Joins the ids into one comma-separated string, since the procedure takes the list as a
        /// single string parameter; for ids 3, 7 and 9 it sends "3,7,9".
        /// </summary>
        public int GetEnableProductCount(List<int> productIds)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            foreach (int id in productIds)
            {
                i++;
                sb.Append(id);
                // The counter lets the comma go after every id except the last; a one-item list
                // gets no comma, and an empty list sends an empty string.
                if (i != productIds.Count)
                {
                    sb.Append(",");
                }
            }
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetEnableProductCountByProductIds");
            db.AddInParameter(command, "productList", DbType.String, sb.ToString());

            // The procedure must return a single Int32 scalar; a null result or another numeric
            // type makes the unbox throw.
            return (int)db.ExecuteScalar(command);
        }

        /// <summary>
        /// Admin search by text for a site, capped at numberOfItems rows by the procedure; no total
        /// is returned.
        /// </summary>
        public ProductCollection GetFilteredProducts(int siteId, string search, int numberOfItems)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductBySiteIdSearchList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "search", DbType.String, search);
            db.AddInParameter(command, "numberOfItems", DbType.Int32, numberOfItems);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Related products in a category and manufacturer for one product, paged by row range and
        /// filtered by location and an optional partial-lead flag, with totalRowCount giving the
        /// unpaged count.
        /// </summary>
        public ProductCollection GetRelatedProducts(int categoryId, int manufacturerId, int productId, int startRowIndex, int endRowIndex, bool? partialLeadEnabled, GeoLocation geoLocation)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByCategoryIdManufacturerIdStartRowindexEndRowIndexList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "manufacturerId", DbType.Int32, manufacturerId);
            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.AddInParameter(command, "startRowindex", DbType.Int32, startRowIndex);
            db.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, geoLocation.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, geoLocation.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, geoLocation.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, geoLocation.CountryFlag4);
            db.AddInParameter(command, "partialLeadEnabled", DbType.Boolean, partialLeadEnabled);
            db.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            products.TotalCount = (int?)db.GetParameterValue(command, "totalRowCount");
            return products;
        }

        /// <summary>
        /// Lead-enabled products from other vendors in a category, paged with an actionId
        /// criterion, plus the unpaged total.
        /// </summary>
        public ProductCollection GetRelatedProductsForOtherVendors(int categoryId, int vendorId, int startRowIndex, int endRowIndex, int actionId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetLeadEnabledProductByCategoryIdVendorIdStartRowindexEndRowIndexList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
            db.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);
            db.AddInParameter(command, "actionId", DbType.Int32, actionId);
            db.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            products.TotalCount = (int?)db.GetParameterValue(command, "totalRowCount");
            return products;
        }

        /// <summary>
        /// These four names carry an explicit @ prefix while most methods omit it; each form is
        /// passed through unchanged to the data layer.
        /// </summary>
        public ProductCollection GetProductsForOtherVendors(int categoryId, string productIds, GeoLocation geoLocation)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByCategoryIdProductIdsList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "productIds", DbType.String, productIds);
            db.AddInParameter(command, "@countryFlag1", DbType.Int64, geoLocation.CountryFlag1);
            db.AddInParameter(command, "@countryFlag2", DbType.Int64, geoLocation.CountryFlag2);
            db.AddInParameter(command, "@countryFlag3", DbType.Int64, geoLocation.CountryFlag3);
            db.AddInParameter(command, "@countryFlag4", DbType.Int64, geoLocation.CountryFlag4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Returns up to numberOfProducts rows, sent as the rows parameter, requested by other
        /// users, filtered by action, category and a string of lead ids.
        /// </summary>
        public ProductCollection GetSimilarProductsRequestedByOtherUsers(int siteId, int userId, int actionId, string leadIds, int numberOfProducts, int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByOtherUserRequestedList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "userId", DbType.Int32, userId);
            db.AddInParameter(command, "actionId", DbType.Int32, actionId);
            db.AddInParameter(command, "leadIds", DbType.String, leadIds);
            db.AddInParameter(command, "rows", DbType.Int32, numberOfProducts);
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Variant of the method above that also takes a product id string; the two methods pass
        /// the same values under the same parameter names but in a different order and call
        /// different procedures.
        /// </summary>
        public ProductCollection GetProductsByOtherUserRequestedListCategoryId(int siteId, int categoryId, int actionId, string productIds, int numberOfProducts, string leadIds, int userId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductsByOtherUserRequestedListCategoryId");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "actionId", DbType.Int32, actionId);
            db.AddInParameter(command, "productIds", DbType.String, productIds);
            db.AddInParameter(command, "rows", DbType.Int32, numberOfProducts);
            db.AddInParameter(command, "leadIds", DbType.String, leadIds);
            db.AddInParameter(command, "userId", DbType.Int32, userId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Search counterpart of GetProductsForCategory: same paging, sort, location and vendor
        /// filters plus siteId and search text, and the same total output.
        /// </summary>
        public ProductCollection GetProductsForSearch(int siteId, string search, int categoryId, int? vendorId, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds, int sortBySpecificationTypeId, string sortOrderBy)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductForSearchList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "search", DbType.String, search);
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddInParameter(command, "sortBy", DbType.String, sortBy);
            db.AddOutParameter(command, "total", DbType.Int32, 4);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);
            db.AddInParameter(command, "filterVendorIds", DbType.String, filterVendorIds);
            db.AddInParameter(command, "sortBySpecificationTypeId", DbType.Int32, sortBySpecificationTypeId);
            db.AddInParameter(command, "sortOrderBy", DbType.String, sortOrderBy);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            products.TotalCount = (int?)db.GetParameterValue(command, "total");
            return products;
        }

        /// <summary>
        /// Gets a product for a vendor at random. This is so that we can display a custom title for the control.
        /// Else, we would have to manually enter text.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <returns>A product.</returns>
        public Product GetDummyProductForVendor(int vendorId)
        {
            // Reads only the first row; null means the vendor returned none, so callers using it
            // for a title must allow for null.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByVendorIdRandom");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

            Product product = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    product = new Product();
                    PopulateEntityFromReader(reader, product);
                }
            }

            return product;
        }

        /// <summary>
        /// Gets the list of products by category id and vendor
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetProductsByCategoryIdVendorId(int categoryId, int vendorId, int siteId)
        {
            // Lists products matching category, vendor and site together, with no paging or total.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductByCategoryIdVendorIdSiteIdList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the list of products based on the product Ids specified
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        /// <param name="geoLocation">The country flags.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetProducts(string productIds, GeoLocation geoLocation)
        {
            // Loads products by a comma-separated id string, filtered by location; ids that match
            // no visible product simply produce no row.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByProductIdsList");
            db.AddInParameter(command, "productIds", DbType.String, productIds);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, geoLocation.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, geoLocation.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, geoLocation.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, geoLocation.CountryFlag4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets all the related products for other vendors for a category.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="productId">The product id.</param>
        /// <param name="manufacturerId">The manufacturer id.</param>
        /// <param name="startRowIndex">The start index.</param>
        /// <param name="endRowIndex">The end index.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetAllRelatedProductsForOtherVendors(int categoryId, int productId, int manufacturerId, int startRowIndex, int endRowIndex)
        {
            // Paged related products for other vendors; unlike GetRelatedProducts it takes no
            // location or partial-lead filter.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByCategoryIdManufacturerIdProductIdStartRowindexEndRowIndexList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "manufacturerId", DbType.Int32, manufacturerId);
            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
            db.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);
            db.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            products.TotalCount = (int?)db.GetParameterValue(command, "totalRowCount");
            return products;
        }

        /// <summary>
        /// Gets the list of randomized products for article related categories.
        /// </summary>
        /// <param name="numberOfSlots">The number of slots.</param>
        /// <param name="articleId">The article id.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="location">The country flags.</param>
        /// <returns>A product collection.</returns>
        public ProductCollection GetRandomizedProductsForArticleRelatedCategories(int numberOfSlots, int articleId, int siteId, GeoLocation location, string addedProducts)
        {
            // Fills up to numberOfSlots products for the article's related categories;
            // addedProducts is passed as a string so the procedure can leave out products the
            // caller already shows.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicPlatform_GetProductsArticleRelatedCategories");
            db.AddInParameter(command, "numberofProducts", DbType.Int32, numberOfSlots);
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "addedProducts", DbType.String, addedProducts);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            // TotalCount is set to the number of rows actually returned, not an unpaged total,
            // because this procedure has no count output.
            products.TotalCount = products.Count;
            return products;
        }

        /// <summary>
        /// Gets a list of randomized associated products for an article.
        /// </summary>
        /// <param name="numberOfSlots">The number of slots.</param>
        /// <param name="articleId">The article id.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="location">The country flags.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetRandomizedAssociatedProductsForArticle(int numberOfSlots, int articleId, int siteId, GeoLocation location, string addedProducts)
        {
            // Same slot-filling contract as the method above, but drawing from products associated
            // directly with the article.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetArticleAssociatedProducts");
            db.AddInParameter(command, "numberOfSlots", DbType.Int32, numberOfSlots);
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "addedProducts", DbType.String, addedProducts);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            // As above, TotalCount here equals the rows returned; a caller cannot tell from it
            // whether more candidates existed.
            products.TotalCount = products.Count;
            return products;
        }


        /// <summary>
        /// Gets a randomized product list
        /// </summary>
        /// <returns>A list of products</returns>
        public ProductCollection GetRandomizedProducts(int siteId, string products, int numberOfProducts, GeoLocation location)
        {
            // Randomized picks for a site, limited by numberOfProducts and a product string; this
            // one leaves TotalCount unset, unlike the two article variants.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetRandomizedProducts");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "products", DbType.String, products);
            db.AddInParameter(command, "numberofProducts", DbType.Int32, numberOfProducts);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);

            ProductCollection productCollection = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    productCollection.Add(product);
                }
            }

            return productCollection;
        }

        /// <summary>
        /// Gets a product entity depending on the country flag
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="geoLocation">The country flags.</param>
        /// <returns>The requested product.</returns>
        public Product GetProductLocalized(int productId, GeoLocation geoLocation)
        {
            // Loads a single product only when the location flags allow it; null covers both an
            // unknown id and a product filtered out by location.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductLocalized");
            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, geoLocation.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, geoLocation.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, geoLocation.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, geoLocation.CountryFlag4);


            Product product = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    product = new Product();
                    PopulateEntityFromReader(reader, product);
                }
            }

            return product;
        }

        /// <summary>
        /// Batch of products for the site that have not been indexed yet; the procedure chooses
        /// which and how many up to batchSize.
        /// </summary>
        public ProductCollection GetUnindexedProducts(int siteId, int batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand getCommand = db.GetStoredProcCommand("adminPlatform_GetUnindexedProductsBySiteId");
            db.AddInParameter(getCommand, "siteId", DbType.Int32, siteId);
            db.AddInParameter(getCommand, "batchSize", DbType.Int32, batchSize);

            // execute and return the entity collection
            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(getCommand)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Row-range version of the unindexed reader; no total is returned, so a caller pages until
        /// a short or empty batch comes back.
        /// </summary>
        public ProductCollection GetUnindexedProductsWithPaging(int siteId, int startIndex, int endIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminPlatform_GetUnindexedProductsBySiteIdWithPagingList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }
            return products;
        }

        /// <summary>
        /// Batch of already indexed products modified recently, with the same siteId and batchSize
        /// contract as the other index feeders.
        /// </summary>
        public ProductCollection GetRecentlyModifiedIndexedProducts(int siteId, int batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetRecentlyModifiedIndexedProducts");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            // execute and return the entity collection
            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }
            return products;
        }

        /// <summary>
        /// Recomputes completeness for a row range of a site's products inside the procedure;
        /// nothing is returned, so progress must be tracked by the caller's ranges.
        /// </summary>
        public void UpdateProductCompleteness(int siteId, int startIndex, int endIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductCompleteness");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets a list of products based on ids specified as a comma separated list.
        /// </summary>
        /// <param name="productsIds">A comma separated string of product ids.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetProductsSearchResults(string productsIds, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds)
        {
            // Orders and pages a fixed set of ids from a comma-separated string rather than
            // searching; sort, location and vendor filters still apply, and total counts the
            // filtered set.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductsSearchResults");
            db.AddInParameter(command, "productIds", DbType.String, productsIds);
            db.AddInParameter(command, "sortBy", DbType.String, sortBy);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);
            db.AddOutParameter(command, "total", DbType.Int32, 4);
            db.AddInParameter(command, "filterVendorIds", DbType.String, filterVendorIds);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            products.TotalCount = (int?)db.GetParameterValue(command, "total");
            return products;
        }
        #endregion
        #endregion

        #region Vendors
        /// <summary>
        /// Location-filtered category list; it shares its name with the unfiltered overload above
        /// but calls a separate procedure.
        /// </summary>
        public ProductCollection GetProductsByCategoryId(int categoryId, GeoLocation geoLocation)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByCategoryIdGeoLocationList");
            db.AddInParameter(command, "id", DbType.Int32, categoryId);
            db.AddInParameter(command, "@countryFlag1", DbType.Int64, geoLocation.CountryFlag1);
            db.AddInParameter(command, "@countryFlag2", DbType.Int64, geoLocation.CountryFlag2);
            db.AddInParameter(command, "@countryFlag3", DbType.Int64, geoLocation.CountryFlag3);
            db.AddInParameter(command, "@countryFlag4", DbType.Int64, geoLocation.CountryFlag4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Moves a vendor's products from the old location flags to the new ones in one procedure
        /// call; updateAll is passed through for the procedure to choose the scope.
        /// </summary>
        public void UpdateProductLocation(int vendorId, GeoLocation newLocation, GeoLocation oldLocation, bool updateAll)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductLocationByVendorLocationList");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "newCountryFlag1", DbType.Int64, newLocation.CountryFlag1);
            db.AddInParameter(command, "newCountryFlag2", DbType.Int64, newLocation.CountryFlag2);
            db.AddInParameter(command, "newCountryFlag3", DbType.Int64, newLocation.CountryFlag3);
            db.AddInParameter(command, "newCountryFlag4", DbType.Int64, newLocation.CountryFlag4);
            db.AddInParameter(command, "oldCountryFlag1", DbType.Int64, oldLocation.CountryFlag1);
            db.AddInParameter(command, "oldCountryFlag2", DbType.Int64, oldLocation.CountryFlag2);
            db.AddInParameter(command, "oldCountryFlag3", DbType.Int64, oldLocation.CountryFlag3);
            db.AddInParameter(command, "oldCountryFlag4", DbType.Int64, oldLocation.CountryFlag4);
            db.AddInParameter(command, "updateAll", DbType.Boolean, updateAll);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Method to get list of all products from a website.
        /// </summary>
        /// <param name="parameters">
        /// Stored procedure parameters
        /// </param>
        /// <returns>
        /// Collection of Product
        /// </returns>
        public ProductCollection GetProducts(ProductListQueryParameter parameters)
        {
            // Query text comes from ProductListQueryBuilder and is run through a generic
            // execute-SQL procedure that also reports a total; the text itself is passed as a
            // string parameter.
            ProductListQueryBuilder queryBuilder = new ProductListQueryBuilder(parameters);

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
            db.AddInParameter(command, "query", DbType.String, queryBuilder.BuildQuery());

            // param1 and param2 are added only when ProductName or CatalogNumber is non-empty, so
            // the set of parameters sent varies with the filter.
            if (!string.IsNullOrEmpty(parameters.ProductName))
            {
                db.AddInParameter(command, "param1", DbType.String, parameters.ProductName);
            }

            if (!string.IsNullOrEmpty(parameters.CatalogNumber))
            {
                db.AddInParameter(command, "param2", DbType.String, parameters.CatalogNumber);
            }

            db.AddOutParameter(command, "totalCount", DbType.Int32, 4);

            // execute and return the entity collection
            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }
            // Unlike the (int?) casts elsewhere, this is a plain int unbox, so a DBNull total
            // throws instead of leaving TotalCount empty.
            products.TotalCount = (int)db.GetParameterValue(command, "totalCount");
            return products;
        }

        /// <summary>
        /// Gets the list of products with modified products.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">The batch Size.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetIndexedProductsWithModifiedProduct(int siteId, int batchSize)
        {
            // Batch of indexed products whose own row changed, keyed by site and batch size.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetIndexedProductsWithModifiedProduct");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the list of products with modified categories.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">The batch Size.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetIndexedProductsWithModifiedCategory(int siteId, int batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetIndexedProductsWithModifiedCategory");
            // CommandTimeout is in seconds, so this procedure may run five minutes instead of the
            // provider default before it is aborted.
            command.CommandTimeout = 300;
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);


            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the list of products with modified vendors.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">The batch Size.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetIndexedProductsWithModifiedVendors(int siteId, int batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetIndexedProductsWithModifiedVendors");
            // Same five-minute timeout and batch contract as the category variant, for products
            // whose vendors changed.
            command.CommandTimeout = 300;
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the products with modified vendors or modified category.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">The batch size.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetIndexedProductsWithModifiedCategoryVendors(int siteId, int batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetIndexedProductsWithModifiedCategoryVendors");
            // Covers products affected by either a category change or a vendor change in one
            // procedure, again with a 300-second timeout.
            command.CommandTimeout = 300;
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        public ProductCollection GetIndexedProductsWithModifiedSpecification(int siteId, int batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetIndexedProductsWithModifiedSpecification");
            // Specification-change batch, with the same 300-second timeout as the other
            // indexed-product readers.
            command.CommandTimeout = 300;
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the list of products with modified search options.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">The batch size.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetIndexedProductsWithModifiedSearchOption(int siteId, int batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetIndexedProductsWithModifiedSearchOption");
            // Search-option-change batch, the last of the 300-second-timeout indexed readers.
            command.CommandTimeout = 300;
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the list of enabled products by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetEnabledProductsByCategoryId(int categoryId)
        {
            // Enabled products in a category, with no paging or total.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetEnabledProductByCategoryIdList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the list of product names like the product name specified
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="name">The string.</param>
        /// <param name="numberOfResults">Number of relevant results</param>
        /// <returns>A string collection.</returns>
        public List<String> GetProductsByCategoryIdLikeProductName(int categoryId, string name, int numberOfResults)
        {
            // Suggests up to numberOfResults product names containing or like the text; the
            // procedure decides the matching rule.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductsByCategoryIdLikeProductNameList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "name", DbType.String, name);
            db.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);

            List<string> productNameList = new List<string>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    // A whole Product is built per row only to keep its Name, so the procedure
                    // still has to return every column PopulateEntityFromReader reads.
                    productNameList.Add(product.Name);
                }
            }

            return productNameList;
        }

        /// <summary>
        /// Gets the list of product names like the product name specified
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="vendorIds">Collection of vendor id</param>
        /// <param name="name">The string.</param>
        /// <param name="numberOfResults">Number of relevant results</param>
        /// <returns>A string collection.</returns>
        public List<String> GetProductsByCategoryIdVendorIdsLikeProductName(int categoryId, string vendorIds, string name, int numberOfResults)
        {
            // Vendor-restricted version of the name suggestions, with vendor ids passed as one
            // string; it builds each row the same full-entity way.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductsByCategoryIdVendorIdsLikeProductNameList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "vendorIds", DbType.String, vendorIds);
            db.AddInParameter(command, "name", DbType.String, name);
            db.AddInParameter(command, "numberOfResults", DbType.Int32, numberOfResults);

            List<string> productNameList = new List<string>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    productNameList.Add(product.Name);
                }
            }

            return productNameList;
        }

        #endregion

        #region Public website

        /// <summary>
        /// Public-site counterpart of GetProducts(ProductListQueryParameter): the builder's SQL
        /// goes through the same execute-with-total procedure, but with no extra param1 or param2
        /// values.
        /// </summary>
        public ProductCollection GetPublicProducts(PublicProductListQueryParameter parameters)
        {
            PublicProductListQueryBuilder queryBuilder = new PublicProductListQueryBuilder(parameters);
            string customSql = queryBuilder.BuildQuery();

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
            db.AddInParameter(command, "query", DbType.String, customSql);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 4);

            // execute and return the entity collection
            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            // Plain int unbox, as in the admin query path; a DBNull total throws.
            products.TotalCount = (int)db.GetParameterValue(command, "totalCount");
            return products;
        }

        /// <summary>
        /// Same as GetProductsForCategory plus a productIds string; the procedure uses it to select
        /// the category's missing products.
        /// </summary>
        public ProductCollection GetMissingProductsForCategory(int categoryId, int? vendorId, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds, int sortBySpecificationTypeId, string productIds, string sortOrderBy)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetMissingProductByCategoryIdPageList");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddInParameter(command, "sortBy", DbType.String, sortBy);
            db.AddOutParameter(command, "total", DbType.Int32, 4);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);
            db.AddInParameter(command, "filterVendorIds", DbType.String, filterVendorIds);
            //for sort order
            db.AddInParameter(command, "sortBySpecificationTypeId", DbType.Int32, sortBySpecificationTypeId);
            db.AddInParameter(command, "productIds", DbType.String, productIds);
            db.AddInParameter(command, "sortOrderBy", DbType.String, sortOrderBy);


            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            products.TotalCount = (int?)db.GetParameterValue(command, "total");
            return products;
        }

        /// <summary>
        /// Count companion to GetMissingProductsForCategory, taking the same category, location,
        /// vendor filter and id string but no paging or sort.
        /// </summary>
        public int GetMissingProductCountForCategory(int categoryId, GeoLocation location, string filterVendorIds, string productIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetMissingProductByCategoryIdCount");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);
            db.AddInParameter(command, "filterVendorIds", DbType.String, filterVendorIds);
            db.AddInParameter(command, "productIds", DbType.String, productIds);

            int count = (int)db.ExecuteScalar(command);
            return count;
        }

        #endregion

        #region Product Deactivator
        /// <summary>
        /// Gets the list of products for a comma separated list of product ids.
        /// </summary>
        /// <param name="productIds">A comma separated string of product ids.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetProducts(string productIds)
        {
            // Loads products from a comma-separated id string without any location filter, unlike
            // GetProducts(string, GeoLocation).
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByProductIdStringList");
            db.AddInParameter(command, "productIds", DbType.String, productIds);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the list of disabled products.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="lastRun">The last run.</param>
        /// <returns>A list of disabled products.</returns>
        public ProductCollection GetDisabledProducts(int siteId, int startIndex, int endIndex, DateTime? lastRun)
        {
            // Batch of disabled products in a row range, optionally limited by lastRun; lastRun is
            // passed through as given, null included.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetDisabledProductsByBatch");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "lastRun", DbType.DateTime, lastRun);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }
            return products;
        }

        /// <summary>
        /// Gets the disabled product count.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="lastRun">The last run.</param>
        /// <returns>An integer count.</returns>
        public int GetDisabledProductCount(int siteId, int startIndex, int endIndex, DateTime? lastRun)
        {
            // Count companion to GetDisabledProducts; it receives the same startIndex and
            // endIndex, so any range limit on the count is applied inside the procedure.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetDisabledProductsCount");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "lastRun", DbType.DateTime, lastRun);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            int count = (int)db.ExecuteScalar(command);
            return count;
        }
        #endregion

        #region IProductDao Members

        /// <summary>
        /// Same procedure as GetProducts(string) but returns the products keyed by Id for direct
        /// lookup.
        /// </summary>
        public Dictionary<int, Product> GetProductsList(string productIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByProductIdStringList");
            db.AddInParameter(command, "productIds", DbType.String, productIds);

            Dictionary<int, Product> products = new Dictionary<int, Product>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    // The indexer assignment overwrites instead of throwing, so if two rows share
                    // an Id the later row replaces the earlier one.
                    products[product.Id] = product;
                }
            }

            return products;
        }

        #endregion

        #region IProductDao Members

        /// <summary>
        /// Gets the list of products to index in search provider.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">The batch size.</param>
        /// <returns>A collection of products.</returns>
        public ProductCollection GetProductsToIndexInSearchProvider(int siteId, int batchSize)
        {
            // Batch of products still to be indexed in the search provider, with the full
            // remaining count reported separately.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductsToIndexInSearchProviderList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);

            // Size 0 is fine here since Int32 is fixed width; the value is read after the reader
            // closes.
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }
            // Plain int unbox: the procedure must always set totalCount, or this line throws.
            products.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return products;
        }

        /// <summary>
        /// Overload of UpdateProductCompleteness that limits the recomputation to products modified
        /// since the given time, still processed in row ranges.
        /// </summary>
        public void UpdateProductCompleteness(int siteId, DateTime modifiedSince, int startIndex, int endIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductCompletenessByModified");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "modifiedSince", DbType.DateTime, modifiedSince);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the modified product count.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="modifiedSince">The modified since.</param>
        /// <returns>An integer count of products.</returns>
        public int GetModifiedProductCount(int siteId, DateTime modifiedSince)
        {
            // Reads the count from a named column of the first row instead of using ExecuteScalar;
            // if the procedure returns no row, 0 is returned.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetModifiedProductCountBySiteIdModifiedSince");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "modifiedSince", DbType.DateTime, modifiedSince);

            int count = 0;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is read; further rows or result sets are ignored.
                if (reader.Read())
                {
                    count = reader.GetInt32("count");
                }
            }

            return count;
        }

        /// <summary>
        /// Gets the product count by vendor id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="productStatus">The status.</param>
        /// <returns>An integer count.</returns>
        public int GetProductCountByVendorId(int vendorId, ProductStatus productStatus)
        {
            // Counts a vendor's products by status, sending the enum's int value;
            // GetAllProductsByVendorId calls this directly to fill its TotalCount, and no row
            // gives 0.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductCountByVendorId");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "productStatus", DbType.Int32, (int)productStatus);

            int count = 0;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    count = reader.GetInt32("count");
                }
            }

            return count;
        }

        /// <summary>
        /// Gets the product count by vendor id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="enabled">Whether to get the product count of the enabled products or not.</param>
        /// <returns>An integer count.</returns>
        public int GetProductCountByEnabledStatusVendorId(int vendorId, bool enabled)
        {
            // Same first-row count pattern, filtered by an enabled flag instead of a status enum.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductCountByEnabledStatusVendorId");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "enabled", DbType.Boolean, enabled);

            int count = 0;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    count = reader.GetInt32("count");
                }
            }

            return count;
        }

        /// <summary>
        /// First-row count of a vendor's products not yet linked to the article; 0 if the procedure
        /// returns no row.
        /// </summary>
        public int GetNotAssociatedProductCountByVendorIdArticleId(int vendorId, int articleId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetNotAssociatedProductCountByVendorIdArticleId");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);

            int count = 0;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    count = reader.GetInt32("count");
                }
            }

            return count;
        }

        #endregion

        #region Search Content Modified Functions
        /// <summary>
        /// Updates the status of the SearchContentModified.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="batchSize">Size of the batch.</param>
        /// <returns>A count of the number of updated records.</returns>
        public int UpdateSearchContentModifiedProductsByCategory(int categoryId, int batchSize)
        {
            // Marks a batch of products in the category as changed for search; the procedure
            // reports through totalCount, which is returned as is.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateSearchContentModifiedProductsByCategory");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 4);
            db.ExecuteNonQuery(command);
            // ExecuteNonQuery has already finished, so the output is ready here; a DBNull value
            // would make the unbox throw.
            return (int)db.GetParameterValue(command, "totalCount");
        }

        /// <summary>
        /// Updates the status of the SearchContentModified.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="batchSize">Size of the batch.</param>
        /// <returns>A count of the number of updated records.</returns>
        public int UpdateSearchContentModifiedProductsByVendor(int vendorId, int batchSize)
        {
            // Vendor version of the batched flag update, with the same totalCount output contract.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateSearchContentModifiedProductsByVendor");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 4);
            db.ExecuteNonQuery(command);
            return (int)db.GetParameterValue(command, "totalCount");
        }

        /// <summary>
        /// Updates the status of the SearchContentModified.
        /// </summary>
        /// <param name="searchOptionId">The search option id.</param>
        /// <param name="batchSize">Size of the batch.</param>
        /// <returns>A count of the number of updated records.</returns>
        public int UpdateSearchContentModifiedProductsBySearchOption(int searchOptionId, int batchSize)
        {
            // Search option version of the batched flag update.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateSearchContentModifiedProductsBySearchOption");
            db.AddInParameter(command, "searchOptionId", DbType.Int32, searchOptionId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 4);
            db.ExecuteNonQuery(command);
            return (int)db.GetParameterValue(command, "totalCount");
        }

        /// <summary>
        /// Updates the status of the SearchContentModified.
        /// </summary>
        /// <param name="childProductId">The child product id.</param>
        /// <param name="batchSize">Size of the batch.</param>
        /// <returns>A count of the number of updated records.</returns>
        public int UpdateSearchContentModifiedProductsByChildProduct(int childProductId, int batchSize)
        {
            // Marks products related to the given child product, in batches, with the same output
            // contract.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateSearchContentModifiedProductsByChildProduct");
            db.AddInParameter(command, "childProductId", DbType.Int32, childProductId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 4);
            db.ExecuteNonQuery(command);
            return (int)db.GetParameterValue(command, "totalCount");
        }

        /// <summary>
        /// Updates the status of the SearchContentModified.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="batchSize">Size of the batch.</param>
        /// <returns>A count of the number of updated records.</returns>
        public int UpdateSearchContentModifiedProductsByCategoryVendor(int vendorId, int batchSize)
        {
            // Category and vendor version; it takes only a vendor id, and the procedure decides
            // which categories apply.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateSearchContentModifiedProductsByCategoryVendor");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 4);
            db.ExecuteNonQuery(command);
            return (int)db.GetParameterValue(command, "totalCount");
        }
        #endregion


        #region Google Sitemaps

        /// <summary>
        /// Scalar count of live products in a category; the same unbox rules as the other
        /// ExecuteScalar counts apply.
        /// </summary>
        public int GetLiveProductCountByCategoryId(int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetLiveProductCountByCategoryId");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            return (int)db.ExecuteScalar(command);
        }

        #endregion Google Sitemaps

        #region Product Compression
        /// <summary>
        /// Gets the parent products.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetParentProducts(int productId)
        {
            // Returns the products that list the given product as a child; an id with no parents
            // yields an empty collection.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByChildProductIdList");
            db.AddInParameter(command, "productId", DbType.Int32, productId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the products by product compression group id.
        /// </summary>
        /// <param name="productCompressionGroupId">The product compression group id.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetProductsByProductCompressionGroupId(int productCompressionGroupId)
        {
            // All products in a compression group, with no location filter.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByProductCompressionGroupIdList");
            db.AddInParameter(command, "productCompressionGroupId", DbType.Int32, productCompressionGroupId);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the child products by product comparison group id and search options.
        /// </summary>
        /// <param name="parentProductId">The parent product Id.</param>
        /// <param name="productCompressionGroupId">The product comparison group id.</param>
        /// <param name="searchOptionIds">A list of search options in a comma separted string.</param>
        /// <param name="geoLocation">The country flags.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetChildProductsByProductCompressionGroupIdSearchOptionIds(int parentProductId, int productCompressionGroupId, String searchOptionIds, GeoLocation geoLocation)
        {
            // Children of a parent within a compression group, narrowed by a comma-separated
            // option id string and the location flags.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetChildProductsByProductCompressionGroupIdSearchOptionIds");
            db.AddInParameter(command, "parentProductId", DbType.Int32, parentProductId);
            db.AddInParameter(command, "productCompressionGroupId", DbType.Int32, productCompressionGroupId);
            db.AddInParameter(command, "searchOptionIds", DbType.String, searchOptionIds);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, geoLocation.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, geoLocation.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, geoLocation.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, geoLocation.CountryFlag4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets a list of child products based on a parent product id and a compression group.
        /// </summary>
        /// <param name="parentProductId">The parent product id.</param>
        /// <param name="compressionGroupId">The compression group id.</param>
        /// <param name="location">The country flags.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetChildProductsForCompressionGroup(int parentProductId, int compressionGroupId, GeoLocation location)
        {
            // Children of a parent within a compression group, filtered by location only.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByParentProductIdCompressionGroupIdList");
            db.AddInParameter(command, "parentProductId", DbType.Int32, parentProductId);
            db.AddInParameter(command, "compressionGroupId", DbType.Int32, compressionGroupId);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets a list of child products based on a parent product id, a compression group and a category id.
        /// </summary>
        /// <param name="parentProductId">The parent product id.</param>
        /// <param name="compressionGroupId">The compression group id.</param>
        /// <param name="categoryId">The category id.</param>
        /// <param name="location">The country flags.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetChildProductsForCompressionGroupCategory(int parentProductId, int compressionGroupId, int categoryId, GeoLocation location)
        {
            // Same as the method above with an extra category filter.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByParentProductIdCompressionGroupIdCategoryIdList");
            db.AddInParameter(command, "parentProductId", DbType.Int32, parentProductId);
            db.AddInParameter(command, "compressionGroupId", DbType.Int32, compressionGroupId);
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }
        #endregion

        /// <summary>
        /// Vendor products across a comma-separated list of categories, paged by row range but with
        /// no total returned.
        /// </summary>
        public ProductCollection GetProductByVendorIdCategoryIds(int vendorId, string categoryIds, int startRowIndex, int endRowIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductByVendorIdCategoryIdsListWithPaging");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "categoryIds", DbType.String, categoryIds);
            db.AddInParameter(command, "startIndex", DbType.Int32, startRowIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endRowIndex);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }
            return products;
        }

        #region Article Management methods

        /// <summary>
        /// Runs a single procedure for one product after its search data is indexed; no result is
        /// read.
        /// </summary>
        public void SaveProductAfterIndexingSearchData(int productId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_SaveProductAfterIndexingSearchData");
            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.ExecuteNonQuery(command);
        }

        #endregion

        /// <summary>
        /// Counts products whose display status needs the not-overlapped update, so a caller can
        /// size the work before running the batch update below.
        /// </summary>
        public int GetNotOverlappedDisplayStatusProductCountBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetNotOverlappedDisplayStatusProductCountBySiteId");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            return (int)db.ExecuteScalar(command);
        }

        /// <summary>
        /// Repeats one batched procedure until it reports no more work; each pass sends identical
        /// siteId and batchSize values, so the loop ends only if the procedure itself shrinks the
        /// remaining set and eventually returns a rowCount of zero or less.
        /// </summary>
        public void UpdateNotOverlappedDisplayStatusProductsBySiteId(int siteId, int batchSize)
        {
            // Starting at 1 forces at least one execution before the output is checked.
            int rowCount = 1;

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateNotOverlappedDisplayStatusProductsBySiteId");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddOutParameter(command, "rowCount", DbType.Int32, 0);

            //execute the stored procedure in loop basis until all the products are processed.
            while (rowCount > 0)
            {
                db.ExecuteNonQuery(command);
                // The same command object is reused, so the output parameter is overwritten on
                // each pass; a DBNull output would throw here and stop the loop with an exception.
                rowCount = (int)db.GetParameterValue(command, "rowCount");
            }
        }

        /// <summary>
        /// Count companion to UpdateDisplayStatusProductsBySiteId, in the same way the
        /// not-overlapped count pairs with its update.
        /// </summary>
        public int GetDisplayStatusProductCountBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetDisplayStatusProductCountBySiteId");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            return (int)db.ExecuteScalar(command);
        }

        /// <summary>
        /// Same repeat-until-zero loop as the not-overlapped update, over a different procedure;
        /// the same termination rule applies.
        /// </summary>
        public void UpdateDisplayStatusProductsBySiteId(int siteId, int batchSize)
        {
            int rowCount = 1;

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateDisplayStatusProductsBySiteId");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddOutParameter(command, "rowCount", DbType.Int32, 0);

            //execute the stored procedure in loop basis until all the products are processed.
            while (rowCount > 0)
            {
                db.ExecuteNonQuery(command);
                rowCount = (int)db.GetParameterValue(command, "rowCount");
            }
        }

        #region Vendors

        /// <summary>
        /// Numbered-batch read of a vendor's products, returning one batch plus the full count;
        /// batchNumber is passed through, so its base, zero or one, is defined by the procedure.
        /// </summary>
        public ProductCollection GetProductsByVendorId(int vendorId, int batchSize, int batchNumber)
        {
            ProductCollection productCollection = new ProductCollection();

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductByVendorIdByBatch");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddInParameter(command, "batchNumber", DbType.Int32, batchNumber);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 4);

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product productEntity = new Product();
                    PopulateEntityFromReader(reader, productEntity);
                    productCollection.Add(productEntity);
                }
            }

            // Plain int unbox, so the procedure must always set totalCount.
            productCollection.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return productCollection;
        }

        /// <summary>
        /// Category version of the numbered-batch read, with the same contract and unbox rule.
        /// </summary>
        public ProductCollection GetProductsByCategoryId(int categoryId, int batchSize, int batchNumber)
        {
            ProductCollection productCollection = new ProductCollection();

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductByCategoryIdByBatch");
            db.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddInParameter(command, "batchNumber", DbType.Int32, batchNumber);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 4);

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product productEntity = new Product();
                    PopulateEntityFromReader(reader, productEntity);
                    productCollection.Add(productEntity);
                }
            }

            productCollection.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return productCollection;
        }

        #endregion

        #region HandlingOrphanProducts
        /// <summary>
        /// Paged orphan products for a site, optionally narrowed by a product id and name, with the
        /// full count as output.
        /// </summary>
        public ProductCollection GetOrphanedProductsBySiteId(int siteId, int startIndex, int endIndex, int orphanProductId, string orphanProductName)
		{
			Database DB = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = DB.GetStoredProcCommand("AdminProduct_GetOrphanProductsBySiteIdPageList");
			DB.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			DB.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
			DB.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
			DB.AddInParameter(dbCommand, "productId", DbType.Int32, orphanProductId);
			DB.AddInParameter(dbCommand, "productName", DbType.String, orphanProductName);
            DB.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 0);
            // A 150-second timeout is set after the parameters but before execution, which is the
            // only point where it matters.
            dbCommand.CommandTimeout = 150;

			ProductCollection productCollection = new ProductCollection();
			using (NullableDataReader reader = new NullableDataReader(
									DB.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Product productEntity = new Product();
					PopulateEntityFromReader(reader, productEntity);
					productCollection.Add(productEntity);
				}
			}
            // The total is read after the reader is closed, as ADO.NET requires for output values;
            // a DBNull total would throw.
            productCollection.TotalCount = (int)DB.GetParameterValue(dbCommand, "totalCount");
			return productCollection;
		}
        #endregion

        #region Content Ratings
        /// <summary>
        /// Pairs each product with its rating data; the rows must carry every product column plus
        /// average_rating and rating_count.
        /// </summary>
        public ProductRatingInformationCollection GetProductContentRatings(int? siteId, int startIndex, int endIndex)
        {
            Database DB = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = DB.GetStoredProcCommand("publicPlatform_GetProductContentRatingList");
            // siteId is nullable and passed through as given, so the procedure decides what a
            // missing site means.
            DB.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            DB.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            DB.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            ProductRatingInformationCollection collection = new ProductRatingInformationCollection();

            using (NullableDataReader reader = new NullableDataReader(
                                    DB.ExecuteReader(dbCommand)))
            {

                while (reader.Read())
                {
                    Product productEntity = new Product();
                    PopulateEntityFromReader(reader, productEntity);
                    ProductRatingInformation productRatingInformation = new ProductRatingInformation();
                    // The rating columns are read from the same row, in the same iteration, that
                    // was just mapped into the Product.
                    productRatingInformation.OverallRating = reader.GetDecimal("average_rating");
                    productRatingInformation.RatingCount = reader.GetInt32("rating_count");
                    productRatingInformation.Product = productEntity;
                    collection.Add(productRatingInformation);
                }
            }
            return collection;
        }

        #endregion

        #region Lifecycle management methods

        /// <summary>
        /// Gets a list of products that needs to be enabled based on the start date.
        /// </summary>
        /// <param name="batchSize">The batch size.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="lastRun">The last time the process was run.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetProductsToEnableByStartDate(int batchSize, DateTime startDate, DateTime? lastRun, int siteId)
        {
            // Batch of products due to be enabled, with the remaining count as output; startDate
            // goes to the procedure as currentTime.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductsToEnableByStartDate");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddInParameter(command, "currentTime", DbType.DateTime, startDate);
            db.AddInParameter(command, "lastRun", DbType.DateTime, lastRun);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }
            // Plain int unbox of totalCount, so the procedure must always set it.
            products.TotalCount = (int)db.GetParameterValue(command, "totalCount");
            return products;
        }

        /// <summary>
        /// Updates the enable status of the list of products in the database.
        /// </summary>
        /// <param name="status">True to enable the product, False otherwise.</param>
        /// <param name="productIdList">The product list. Ideally should be a table valued parameter, 
        /// but since we don't have access to SQL 2008, we are implementing it as a comma separated string.</param>
        public void UpdateProductEnabledStatusByProductIdList(bool status, string productIdList)
        {
            // Applies one enabled value to every id in the comma-separated string in a single
            // call.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductEnabledStatusByProductIdList");
            // status is a bool but declared as DbType.Int32, so it reaches the procedure as an
            // integer.
            db.AddInParameter(command, "status", DbType.Int32, status);
            db.AddInParameter(command, "productIds", DbType.String, productIdList);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets a list of products that needs to be disabled based on an end date before a date specified.
        /// </summary>
        /// <param name="batchSize">The batch size.</param>
        /// <param name="endDate">The date.</param>
        /// <param name="lastRun">The last time the process was run.</param>
        /// <returns>A list of products.</returns>
        public ProductCollection GetProductsToDisableByEndDate(int batchSize, DateTime endDate, DateTime? lastRun, int siteId)
        {
            // Mirror of GetProductsToEnableByStartDate for disabling, passing endDate as
            // currentTime.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductsToDisableByEndDate");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            db.AddInParameter(command, "currentTime", DbType.DateTime, endDate);
            db.AddInParameter(command, "lastRun", DbType.DateTime, lastRun);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }
            products.TotalCount = (int)db.GetParameterValue(command, "totalCount");
            return products;
        }
        #endregion Lifecycle management methods


        #region Rapid Pocket

        /// <summary>
        /// Get product based on catalog number. Both product name and catalog number are the
        /// key elements for identifying a unique product.
        /// </summary>
        /// <param name="catalogNumber">Catalog Number</param>
        /// <param name="siteId">Site ID</param>
        /// <returns>Product Entity</returns>
        public Product GetProductByCatalogNumber(string catalogNumber, int siteId)
        {
            // The Product is created before the query, so this method never returns null: with no
            // matching row the caller gets an entity no row populated and must detect that itself.
            Product product = new Product();
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductByCatalogNumber");
            db.AddInParameter(command, "catalogNumber", DbType.String, catalogNumber);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    // Only the first matching row is used, even if several share the catalog
                    // number.
                    PopulateEntityFromReader(reader, product);
                }
            }
            return product;
        }


        #endregion Rapid Pocket


        /// <summary>
        /// adds include field property item to the related products ON OR OFF 24 hr to display in search sort index
        /// </summary>
        /// <param name="timeInterval">
        /// true <= 24 hr
        /// false > 2 4 hr
        /// </param>
        public void UpdateProductDisplayIncludeList(int timeInterval)
        {
            // timeInterval is passed as an integer and the procedure alone interprets it; nothing
            // is returned.
            Database DB = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = DB.GetStoredProcCommand("adminProduct_UpdateProductDisplayIncludeList");
            DB.AddInParameter(dbCommand, "timeInterval", DbType.Int32, timeInterval);

            DB.ExecuteNonQuery(dbCommand);
        }

        #region Unindex product

        /// <summary>
        /// Returns the lowest and highest ids that bound the site's unindexed products, as Item1
        /// and Item2, for GetProductsByProductIdBoundries to use.
        /// </summary>
        public Tuple<int, int> GetProductIdBoundaries(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminPlatform_GetUnindexedProductBoundriesForSite");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            // Both bounds default to 0, so a procedure that returns no row yields (0, 0).
            int minProductId=0, maxProductId=0;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    // A NULL column also becomes 0 through GetValueOrDefault, so (0, 0) cannot
                    // tell an empty site from a missing row.
                    minProductId = reader.GetNullableInt32("start_id").GetValueOrDefault();
                    maxProductId = reader.GetNullableInt32("end_id").GetValueOrDefault();
                }
            }

            Tuple<int, int> productIdBoundaryTuple = new Tuple<int, int>(minProductId, maxProductId);
            return productIdBoundaryTuple;
        }        

        /// <summary>
        /// Reads unindexed products whose ids fall within the bounds from GetProductIdBoundaries;
        /// whether the bounds are inclusive is decided by the procedure.
        /// </summary>
        public ProductCollection GetProductsByProductIdBoundries(int siteId, int minProductId, int maxProductId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminPlatform_GetUnindexedProductsByProductIdBoundries");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "minProductId", DbType.Int32, minProductId);
            db.AddInParameter(command, "maxProductId", DbType.Int32, maxProductId);

            // execute and return the entity collection
            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            return products;
        }

        #endregion Unindex product

        /// <summary>
        /// Vendor page filtered by optional enabled and rank values; the total comes from a second
        /// query instead of an output parameter.
        /// </summary>
        public ProductCollection GetAllProductsByVendorId(int siteId, int vendorId, int pageSize, int pageIndex, bool? enabled, int? rank)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductByVendorIdListWithPaging");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(command, "enabled", DbType.Boolean, enabled);
            db.AddInParameter(command, "rank", DbType.Int32, rank);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }

            // The three branches map enabled null, true and false to ProductStatus.All, Enabled
            // and Disabled; together they cover every case, so TotalCount is always set.
            if (!enabled.HasValue)
            {
                // The count query takes only the vendor and status, so when a rank filter is given
                // TotalCount can exceed the number of rows the filter matches, and the two values
                // come from separate round trips.
                products.TotalCount = GetProductCountByVendorId(vendorId, ProductStatus.All);
            }
            else if (enabled.HasValue && enabled.Value)
            {
                products.TotalCount = GetProductCountByVendorId(vendorId, ProductStatus.Enabled);
            }
            else if (enabled.HasValue && !enabled.Value)
            {
                products.TotalCount = GetProductCountByVendorId(vendorId, ProductStatus.Disabled);
            }
            
            return products;
        }


        /// <summary>
        /// Gets a list of products created or modified on or after the given date.
        /// </summary>
        public ProductCollection GetProductsModifiedSince(DateTime modifiedSince, int startIndex, int endIndex, int siteId)
        {
            // Paged products created or modified on or after modifiedSince for a site, with the
            // unpaged count as output.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductsModifiedSince");
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddInParameter(command, "modifiedSince", DbType.DateTime, modifiedSince);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            ProductCollection products = new ProductCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Product product = new Product();
                    PopulateEntityFromReader(reader, product);
                    products.Add(product);
                }
            }
            // Plain int unbox, so the procedure must set totalCount on every run.
            products.TotalCount = (int)db.GetParameterValue(command, "totalCount");
            return products;
        }

        /// <summary>
        /// Applies new location flags and a currency to a vendor's products in one call.
        /// </summary>
        public void UpdateProductCurrencyLocationRecordUpdate(int vendorId, GeoLocation newLocation, int currencyId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductCurrencyLocationByVendorCurrencyLocationUpdate");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "newCountryFlag1", DbType.Int64, newLocation.CountryFlag1);
            db.AddInParameter(command, "newCountryFlag2", DbType.Int64, newLocation.CountryFlag2);
            db.AddInParameter(command, "newCountryFlag3", DbType.Int64, newLocation.CountryFlag3);
            db.AddInParameter(command, "newCountryFlag4", DbType.Int64, newLocation.CountryFlag4);
            db.AddInParameter(command, "currencyId", DbType.Int32, currencyId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// The Rank enums go in as boxed enum values under DbType.Int32, without the explicit int
        /// casts used in PopulateParametersFromEntity.
        /// </summary>
        public void UpdateFeaturedStatusOfVendorProducts(int vendorId, int siteId, Rank currentStatus, Rank newStatus)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminVendor_UpdateFeaturedStatusOfVendorProducts");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "currentStatus", DbType.Int32, currentStatus);
            db.AddInParameter(command, "newStatus", DbType.Int32, newStatus);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Delete-side companion of the currency and location update; it identifies the link by
        /// currency, location and location type for the vendor.
        /// </summary>
        public void UpdateProductCurrencyLocationRecordDelete(int vendorId, int currencyId, int locationId, int locationTypeId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductCurrencyLocationByVendorCurrencyLocationDelete");

            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "currencyId", DbType.Int32, currencyId);
            db.AddInParameter(command, "locationId", DbType.Int32, locationId);
            db.AddInParameter(command, "locationTypeId", DbType.Int32, locationTypeId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Insert-side companion; it takes the same identifiers plus a site id.
        /// </summary>
        public void UpdateProductCurrencyLocationRecordInsert(int vendorId, int currencyId, int locationId, int locationTypeId, int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductCurrencyLocationByVendorCurrencyLocationInsert");

            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "currencyId", DbType.Int32, currencyId);
            db.AddInParameter(command, "locationId", DbType.Int32, locationId);
            db.AddInParameter(command, "locationTypeId", DbType.Int32, locationTypeId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Counts vendor products matching a product id that is passed as a string; the count is
        /// read from the productCount column.
        /// </summary>
        public int GetProductsCountByVendorId(string productId, int vendorId)
        {
            int productCount = 0;
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductsCountByVendorId");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "productId", DbType.String, productId);
            // Allows 150 seconds before the command is aborted.
            command.CommandTimeout = 150;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // A loop rather than a single read, so if several rows come back the last row's
                // count is returned; with none the result is 0.
                while (reader.Read())
                {
                    productCount = reader.GetInt32("productCount");
                }
            }
            return productCount;
        }
        #region  individual thread product for Indexing

        /// <summary>
        /// Gets the products to index in search provider.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public List<int> GetProductIdsToIndexInSearchProvider(int siteId)
        {
            // Returns only ids, read from the id column, so callers can split indexing work
            // without loading full entities.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductIdsToIndexInSearchProviderList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // execute and return the entity collection
            List<int> productIds = new List<int>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    productIds.Add(reader.GetInt32("id"));
                }
            }

            return productIds;
        }

        /// <summary>
        /// Id-only counterpart of GetUnindexedProducts, with no batch limit, so it returns every id
        /// the procedure yields.
        /// </summary>
        public List<int> GetUnindexedProductIds(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminPlatform_GetUnindexedProductIdsBySiteId");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            // execute and return the entity collection
            List<int> productIds = new List<int>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    productIds.Add(reader.GetInt32("id"));
                }
            }
            return productIds;
        }

        #endregion individual thread product for Indexing

        #region Location - Slice and Dice changes
        /// <summary>
        /// Overwrites one product's location flags; it shares its name with the vendor-wide
        /// UpdateProductLocation but targets a single product.
        /// </summary>
        public void UpdateProductLocation(int productId, GeoLocation location)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductLocations");
            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);
            // Allows 120 seconds for this single-product update.
            command.CommandTimeout = 120;

            db.ExecuteNonQuery(command);
        }    

        #endregion Location - Slice and Dice changes

        #region TaskScheduler

        /// <summary>
        /// Flags products for content changes since the last task run; a null date is passed on as
        /// SQL NULL.
        /// </summary>
        public void UpdateProductContentModified(DateTime? taskLastRunDate)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProduct");
            // A null value is converted to DBNull.Value explicitly, since ADO.NET sends SQL NULL
            // for DBNull; the (object) cast gives both branches of the conditional one type.
            db.AddInParameter(command, "taskLastRunDate", DbType.DateTime, taskLastRunDate.HasValue ? (object)taskLastRunDate.Value : DBNull.Value);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Same null handling as the method above, for the product-to-article variant.
        /// </summary>
        public void UpdateProductContentModifiedByProductArticle(DateTime? taskLastRunDate)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductToArticle");
            db.AddInParameter(command, "taskLastRunDate", DbType.DateTime, taskLastRunDate.HasValue ? (object)taskLastRunDate.Value : DBNull.Value);
            db.ExecuteNonQuery(command);
        }

        #endregion TaskScheduler

        #region Product Archiver

        /// <summary>
        /// Returns the next batch of ids to archive after lastProcessedProductId, up to
        /// productLimit, and reports the last id through the out parameter.
        /// </summary>
        public List<int> GetArchivingProductIdsList(int lastProcessedProductId, int productLimit, string vendorsWithMasterTargets, out int lastProductId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetArchivingProductIdsList");
            db.AddInParameter(command, "limit", DbType.Int32, productLimit);
            db.AddInParameter(command, "lastProcessedProductId", DbType.Int32, lastProcessedProductId);
            db.AddInParameter(command, "vendorsWithMasterLeadTargets", DbType.String, vendorsWithMasterTargets);
            db.AddOutParameter(command, "lastProductId", DbType.Int32, 4);


            List<int> archivingProducts = new List<int>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    archivingProducts.Add(reader.GetInt32("id"));
                }
            }

            // The out value is read after the reader closes; a caller can pass it back as
            // lastProcessedProductId to ask for the following batch.
            lastProductId = (int)db.GetParameterValue(command, "lastProductId");
            return archivingProducts;
        }

        /// <summary>
        /// Removes one archived product and its relations in a single procedure call.
        /// </summary>
        public void RemoveArchivedProductandRelations(int productId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_RemoveArchivedProductandRelations");
            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.ExecuteNonQuery(command);
        }

        #endregion Product Archiver

        #region Product Sync Service
        /// <summary>
        /// Up to limit ids of modified products for the sync service, read from the id column.
        /// </summary>
        public List<int> GetUpdatedProductIdsForMongoSync(int limit)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetModifiedProductIdsForProductSync");
            db.AddInParameter(command, "limit", DbType.Int32, limit);

            List<int> productIds = new List<int>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    productIds.Add(reader.GetInt32("id"));
                }
            }

            return productIds;
        }

        /// <summary>
        /// Unlike the other readers, this one hands the open reader to ProductSyncDto and does not
        /// call Read itself, so the DTO decides how many rows and result sets it consumes before
        /// the using block closes the reader.
        /// </summary>
        public ProductSyncDto GetUpdatedProductHierarchyForSyncService(int productId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_ProductSyncPopulateData");
            db.AddInParameter(command, "product_id", DbType.Int32, productId);
            ProductSyncDto productSyncDto = new ProductSyncDto();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                productSyncDto.PopulateEntityFromReader(reader);
            }
            return productSyncDto;
        }

        /// <summary>
        /// Sets one contentModified value for every id in the string in a single call.
        /// </summary>
        public void UpdateProductContentModifiedStatus(string productIds, bool contentModified)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductContentModifiedStatus");
            db.AddInParameter(command, "productList", DbType.String, productIds);
            db.AddInParameter(command, "contentModofied", DbType.Boolean, contentModified);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Writes a full product back using its existing identity; unlike the insert path, which
        /// reads id and created back as outputs, this sends the product's own Id and Created as
        /// inputs.
        /// </summary>
        public void RestoreProductFromMongo(Product product)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_RestoreProduct");
            // The shared entity parameters go on first, then the restore-only values: productId,
            // parentProductId, legacyContentId and created.
            this.PopulateParametersFromEntity(db, command, product);
            db.AddInParameter(command, "productId", DbType.Int32, product.Id);
            db.AddInParameter(command, "parentProductId", DbType.Int32, product.ParentProductId);
            db.AddInParameter(command, "legacyContentId", DbType.Int32, product.LegacyContentId);
            db.AddInParameter(command, "created", DbType.DateTime, product.Created);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Takes no input; the procedure chooses which products to reset.
        /// </summary>
        public void ResetNonArchivableProducts()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_ResetNonArchivableProducts");
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Sets the four status flags of one product at once, each sent as its own boolean
        /// parameter.
        /// </summary>
        public void ChangeProductUpdateStatuses(int productId, bool searchContentModified, bool contentModified, bool enabled, bool archived)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_ChangeProductUpdateStatuses");
            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.AddInParameter(command, "searchContentModified", DbType.Boolean, searchContentModified);
            db.AddInParameter(command, "contentModified", DbType.Boolean, contentModified);
            db.AddInParameter(command, "enabled", DbType.Boolean, enabled);
            db.AddInParameter(command, "archived", DbType.Boolean, archived);
            db.ExecuteNonQuery(command);
        }

        #endregion Product Sync Services

        #region Vendor Sync Service
        /// <summary>
        /// Asks whether a vendor sync is pending through a boolean output parameter rather than a
        /// result set.
        /// </summary>
        public bool IsSyncPending(int vendorId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminRapidJob_IsSyncPending");
            db.AddInParameter(command, "vendor_id", DbType.Int32, vendorId);
            db.AddOutParameter(command, "boolean_val", DbType.Boolean, 4);
            db.ExecuteNonQuery(command);
            // The output is read after ExecuteNonQuery finishes; a DBNull value makes the (bool)
            // unbox throw.
            return (bool)db.GetParameterValue(command, "boolean_val");
        }
        #endregion Vendor Sync Services
    }
}

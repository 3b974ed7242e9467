/*
 * Persists links from a parent product to child products, each with a sort order, using BaseDao's
 * stored-procedure create, read, update and delete with the procedure names and column mapping
 * defined here. Save flags the linked product (ProductId, not ParentProductId) as content-modified
 * before delegating to the base save. Lookups pass rows through the shared reader mapping, either
 * into flat collections or, in GetProductToProducts, grouped by parent id. The remaining methods
 * delete the links for a site and run the scheduler's content-modified update.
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
    public sealed class ProductToProductDao : BaseDao<ProductToProduct>, IProductToProductDao
    {
        /// <summary>
        /// Stored procedure names handed to BaseDao for its delete, insert, update and select
        /// operations.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProductToProduct"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProductToProduct"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProductToProduct"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetProductToProductDetail"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductToProduct entity)
        {
            // Base columns first, then parent, child and sort order; every reading method here
            // depends on these three columns being in the result set.
            base.PopulateEntityFromReader(reader, entity);
            entity.ParentProductId = reader.GetInt32("parent_product_id");
            entity.ProductId = reader.GetInt32("product_id");
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductToProduct entity)
        {
            // Parameter names must match the insert and update procedures; the base class adds its
            // own parameters first.
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "parentProductId", DbType.Int32, entity.ParentProductId);
            db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
        }

        public override void Save(ProductToProduct entity)
        {
            DaoFactory factory = new DaoFactory();
            IProductDao productDao = factory.CreateDao<IProductDao>();
            // Only the entity's ProductId is flagged; ParentProductId is left alone here. Nothing
            // in this method reverts the flag if base.Save fails afterwards.
            productDao.UpdateProductContentModifiedStatus(entity.ProductId.ToString(), true);
            base.Save(entity);
        }

        /// <summary>
        /// Gets the product to product by product id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        public ProductToProductCollection GetProductToProductByProductId(int productId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductToProductByProductIdList");

            db.AddInParameter(command, "productId", DbType.Int32, productId);

            ProductToProductCollection collection = new ProductToProductCollection();

            // Rows are appended in the order the procedure returns them; an empty result gives an
            // empty collection.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductToProduct entity = new ProductToProduct();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the product to product.
        /// </summary>
        /// <param name="parentProductIds">The parent product ids.</param>
        public Dictionary<int, ProductToProductCollection> GetProductToProducts(string parentProductIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetProductToProductsByParentProductIdsList");

            db.AddInParameter(command, "parentProductIds", DbType.String, parentProductIds);

            // A parent id with no rows gets no key at all, so callers should use ContainsKey or
            // TryGetValue rather than the indexer.
            Dictionary<int, ProductToProductCollection> dictionary = new Dictionary<int, ProductToProductCollection>();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductToProduct entity = new ProductToProduct();
                    PopulateEntityFromReader(reader, entity);

                    // Groups rows by parent: rows with parent ids 5, 5, 9 give key 5 holding two
                    // links and key 9 holding one, each list in reader order.
                    if (!dictionary.ContainsKey(entity.ParentProductId))
                    {
                        dictionary.Add(entity.ParentProductId, new ProductToProductCollection());
                    }

                    dictionary[entity.ParentProductId].Add(entity);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Deletes the product to product by site id list.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteProductToProductBySiteIdList(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_DeleteProductToProductBySiteIdList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            // The affected row count is discarded, so the caller cannot tell from here whether any
            // links were removed.
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the product to product by child product id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        public ProductToProductCollection GetParentProductAssociations(int productId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Unlike GetProductToProductByProductId, this calls the procedure named for child
            // product ids; the returned rows are mapped the same way and collected in reader
            // order.
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductToProductByChildProductIdList");

            db.AddInParameter(command, "productId", DbType.Int32, productId);

            ProductToProductCollection collection = new ProductToProductCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductToProduct entity = new ProductToProduct();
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
            DbCommand command = db.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductToProduct");

            // Null becomes DBNull.Value; the object cast gives the conditional's two branches a
            // common type.
            db.AddInParameter(command, "taskLastRunDate", DbType.DateTime, taskLastRunDate != null ? (object)taskLastRunDate.Value : System.DBNull.Value);

            db.ExecuteNonQuery(command);
        }
    }
}

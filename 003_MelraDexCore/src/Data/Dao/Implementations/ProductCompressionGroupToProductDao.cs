/*
 * Persists the links between products and compression groups through named stored procedures, with
 * the base class handling single-link insert, select, update and delete. Saving a link first flags
 * its product's content as modified through the product DAO, and then saves the link. The
 * remaining methods run a site's paged link query, default-group assignment, per-link deletes, a
 * single-link lookup and a scheduler update keyed by a last-run date.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class ProductCompressionGroupToProductDao : BaseDao<ProductCompressionGroupToProduct>, IProductCompressionGroupToProductDao
    {
		#region	Method Overrides
		protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProductCompressionGroupToProduct"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetProductCompressionGroupToProductDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProductCompressionGroupToProduct"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProductCompressionGroupToProduct"; }
        }

        /// <summary>
        /// The base parameters are added first, then the two ids of the link. The names must match
        /// both the insert and the update procedures, because the same method fills both commands.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductCompressionGroupToProduct entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
            db.AddInParameter(command, "productCompressionGroupId", DbType.Int32, entity.ProductCompressionGroupId);

        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductCompressionGroupToProduct entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.ProductId = reader.GetInt32("product_id");
            entity.ProductCompressionGroupId = reader.GetInt32("product_compression_group_id");

        }
        #endregion
        #region Public Methods
        /// <summary>
        /// The product's content-modified flag is set as a separate call before base.Save runs. If
        /// the save then fails, this method does not undo the flag.
        /// </summary>
        public override void Save(ProductCompressionGroupToProduct entity)
        {
            DaoFactory daoFactory = new DaoFactory();

            // update product content modified status
            IProductDao daoProduct = daoFactory.CreateDao<IProductDao>();
            // The product id is passed as a string, because the flag update takes a list of ids in
            // text form.
            daoProduct.UpdateProductContentModifiedStatus(entity.ProductId.ToString(), true);

            base.Save(entity);
        }

        /// <summary>
        /// Both ids are nullable and are passed through as given, so the procedure can filter by
        /// group, by product, or by both. Paging and the site filter are also applied inside the
        /// procedure. The total across all pages comes back through the output parameter.
        /// </summary>
        public ProductCompressionGroupToProductCollection GetGroupedProductsByProductCompressionGroupIdProductId(int? productCompressionGroupId, int? productId, int pageIndex, int pageSize, int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var sqlCommand = database.GetStoredProcCommand("publicProduct_GetProductCompressionGroupToProductByProductCompressionGroupIdProductIdWithPagingList");

            database.AddInParameter(sqlCommand, "productCompressionGroupId", DbType.Int32, productCompressionGroupId);
            database.AddInParameter(sqlCommand, "productId", DbType.Int32, productId);
            database.AddInParameter(sqlCommand, "pageIndex", DbType.Int32, pageIndex);
            database.AddInParameter(sqlCommand, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(sqlCommand, "siteId", DbType.Int32, siteId);
            database.AddOutParameter(sqlCommand, "totalRowCount", DbType.Int32, 4);

            var taskCollection = new ProductCompressionGroupToProductCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
            {
                while (reader.Read())
                {
                    var entity = new ProductCompressionGroupToProduct();
                    PopulateEntityFromReader(reader, entity);
                    taskCollection.Add(entity);
                }
            }

            // This is read after the reader has been disposed, because ADO.NET fills output
            // parameters only once the reader is closed.
            taskCollection.TotalCount = (int)database.GetParameterValue(sqlCommand, "totalRowCount");

            return taskCollection;

        }

        public void DeleteCompressionGroupToProductBySiteId(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var sqlCommand = database.GetStoredProcCommand("adminProduct_DeleteCompressionGroupToProductBySiteIdList");

            database.AddInParameter(sqlCommand, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// One command is built once and reused for every product. Only the id parameter's value
        /// changes between calls. Each product triggers its own ExecuteNonQuery, so an empty
        /// collection makes no call at all. A failure partway through leaves the products already
        /// handled assigned.
        /// </summary>
        public void AssignDefaultCompressionGroupToProduct(MelraDex.Core.Data.Collections.ProductCollection _productCollection)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand sqlCommand = database.GetStoredProcCommand("adminProduct_AddProductToDefaultCompressionGroup");

            // The parameter is declared without a value here so that the loop can set a new value
            // on each pass.
            database.AddInParameter(sqlCommand, "productID", DbType.Int32);

            foreach (MelraDex.Core.Data.Entities.Product entity in _productCollection)
            {
                database.SetParameterValue(sqlCommand, "productID", entity.Id);

                database.ExecuteNonQuery(sqlCommand);
            }
        }

        /// <summary>
        /// Single-product form of the method above. It calls the same procedure once, with the id
        /// bound at creation.
        /// </summary>
        public void AssignDefaultCompressionGroupToProduct(int productId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand sqlCommand = database.GetStoredProcCommand("adminProduct_AddProductToDefaultCompressionGroup");
            
            database.AddInParameter(sqlCommand, "productID", DbType.Int32, productId);

            database.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Removes one product from one group, and the procedure receives both ids.
        /// </summary>
        public void DeleteProductFromCompressionGroup(int _productID, int _compressionGroupID)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand sqlCommand = database.GetStoredProcCommand("adminProduct_DeleteProductFromCompressionGroup");

            database.AddInParameter(sqlCommand, "productID", DbType.Int32, _productID);
            database.AddInParameter(sqlCommand, "compressionGroupID", DbType.Int32, _compressionGroupID);

            database.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// When several rows come back, each one overwrites the same entity, so the last row wins.
        /// With no rows, the method returns a fresh, unpopulated entity rather than null, so
        /// callers cannot check for null to detect a missing link.
        /// </summary>
        public ProductCompressionGroupToProduct GetProductCompressionGroupToProduct(int _groupToProductID)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand sqlCommand = database.GetStoredProcCommand("adminProduct_GetProductCompressionGroupToProduct");

            database.AddInParameter(sqlCommand, "groupProductID", DbType.Int32, _groupToProductID);

            MelraDex.Core.Data.Entities.ProductCompressionGroupToProduct entity = new MelraDex.Core.Data.Entities.ProductCompressionGroupToProduct();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
            {
                while (reader.Read())
                {
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Runs the scheduler's content-modified update for products linked through compression
        /// groups, filtered by the given last-run date.
        /// </summary>
        public void UpdateProductContentModified(DateTime? taskLastRunDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var sqlCommand = database.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductCompressionGroup");

            // A null date is sent as DBNull.Value. The cast to object is needed because the two
            // branches of the conditional must share a type.
            database.AddInParameter(sqlCommand, "taskLastRunDate", DbType.DateTime, taskLastRunDate == null ? System.DBNull.Value : (object)taskLastRunDate.Value);

            database.ExecuteNonQuery(sqlCommand);
        }
        #endregion
    }
}

/*
 * Stores and queries archived products through stored procedures. Rows are mapped to
 * ArchivedProduct with PopulateEntityFromReader, and entities become command inputs through
 * PopulateParametersFromEntity. Paged listing, batch id lookup, single lookup, deletion and bulk
 * error-flag changes each build their own command on a fresh Database from DatabaseFactory. The
 * paging and single-lookup methods share one row mapping, so the procedures they call must return
 * every column it reads.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ArchivedProductDao : BaseDao<ArchivedProduct>, IArchivedProductDao
    {
        #region IDao<ArchivedProduct> Members
        protected override string InsertStoredProcedureName
        {
            get { return "adminArchivedProduct_AddArchivedProduct"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminArchivedProduct_GetArchivedProductsDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminArchivedProduct_UpdateArchivedProduct"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { throw new NotImplementedException(); }
        }
        #endregion

        /// <summary>
        /// Calls the base mapping first and then reads the product fields. Quantity is the only
        /// column checked for DBNull here.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArchivedProduct entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ProductId = reader.GetInt32("product_id");
            entity.SiteId = reader.GetInt32("site_id");
            entity.VendorId = reader.GetInt32("vendor_id");
            entity.ProductName = reader.GetString("product_name");
            entity.CatalogNumber = reader.GetString("catalog_number");
            entity.IsRestore = reader.GetBoolean("is_restore");
            entity.IsRestoreError = reader.GetBoolean("is_restore_error");
            entity.RestoreDisabled = reader.GetBoolean("restore_disabled");
            // A row whose quantity is DBNull gives Quantity == null, while a row holding "12"
            // gives "12".
            entity.Quantity = reader.IsDBNull(reader.GetOrdinal("quantity")) ? null : reader.GetString("quantity");
            entity.RestoreHidden = reader.GetBoolean("restore_hidden");
        }

        /// <summary>
        /// Sends ten inputs for insert and update, and the primary id is not among them. Quantity
        /// may be null.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, ArchivedProduct entity)
        {
            db.AddInParameter(command, "productId", System.Data.DbType.Int32, entity.ProductId);
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "vendorId", System.Data.DbType.Int32, entity.VendorId);
            db.AddInParameter(command, "catalogNumber", System.Data.DbType.String, entity.CatalogNumber);
            db.AddInParameter(command, "productName", System.Data.DbType.String, entity.ProductName);
            db.AddInParameter(command, "isRestore", System.Data.DbType.Boolean, entity.IsRestore);
            db.AddInParameter(command, "isRestoreError", System.Data.DbType.Boolean, entity.IsRestoreError);
            db.AddInParameter(command, "restoreDisabled", System.Data.DbType.Boolean, entity.RestoreDisabled);
            db.AddInParameter(command, "quantity", System.Data.DbType.String, entity.Quantity);
            db.AddInParameter(command, "restoreHidden", System.Data.DbType.Boolean, entity.RestoreHidden);
        }

        /// <summary>
        /// Returns one page plus the full match count in TotalCount. startIndex and endIndex pass
        /// through unchanged, and the procedure decides how they bound the page. Each filter
        /// argument is always sent, so the procedure decides which values mean no filter.
        /// </summary>
        public Collections.ArchivedProductCollection GetArchivedProducts(int vendorId, string catalogNumber, string productName, int productId, int categoryId,
            int startIndex, int endIndex, int siteId)
        {
            Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminArchivedProduct_GetArchivedProductsPageList");
            database.AddInParameter(command, "vendorId", System.Data.DbType.Int32, vendorId);
            database.AddInParameter(command, "catalogNumber", System.Data.DbType.String, catalogNumber);
            database.AddInParameter(command, "productName", System.Data.DbType.String, productName);
            database.AddInParameter(command, "productId", System.Data.DbType.Int32, productId);
            database.AddInParameter(command, "categoryId", System.Data.DbType.String, categoryId);
            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "startIndex", System.Data.DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", System.Data.DbType.Int32, endIndex);
            database.AddOutParameter(command, "totalCount", System.Data.DbType.Int32, Int32.MaxValue);

            Collections.ArchivedProductCollection collection = new Collections.ArchivedProductCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArchivedProduct entity = new ArchivedProduct();
                    this.PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            // Read after the reader is disposed, because output parameters are filled only once
            // the result set is closed. A DBNull value would make the int cast throw.
            collection.TotalCount = (int)database.GetParameterValue(command, "totalCount");
            return collection;
        }

        /// <summary>
        /// Sends batchSize as the limit parameter and collects the id column of each row. No rows
        /// gives an empty list.
        /// </summary>
        public List<int> GetProductIdsToBeRestored(int batchSize)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminArchivedProduct_GetRestoreProductIds");
            database.AddInParameter(command, "limit", System.Data.DbType.Int32, batchSize);

            var articleIds = new List<int>();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    articleIds.Add(reader.GetInt32("id"));
                }
            }

            return articleIds;
        }

        /// <summary>
        /// Deletes through the procedure by product id and returns nothing.
        /// </summary>
        public void RemoveArchivedProduct(int productId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminArchivedProduct_DeleteArchivedProducts");
            database.AddInParameter(command, "productId", System.Data.DbType.Int32, productId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// productIds is sent as one string, so its format is whatever the procedure parses. This
        /// method neither builds nor checks it. Every product the procedure matches gets
        /// isErrorStatus.
        /// </summary>
        public void ChangeStatusOfFailedProducts(string productIds, Boolean isErrorStatus)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminArchivedProduct_ChangeIsErrorStatus");
            database.AddInParameter(command, "productIds", System.Data.DbType.String, productIds);
            database.AddInParameter(command, "errorStatus", System.Data.DbType.Boolean, isErrorStatus);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Never returns null. With no row the result is a fresh ArchivedProduct with default
        /// fields, such as ProductId 0. With several rows each row overwrites the previous one, so
        /// the last row wins. Callers must inspect a field to detect a miss.
        /// </summary>
        public ArchivedProduct GetArchivedProductByProductId(int productId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminArchivedProduct_GetArchivedProductByProductId");
            database.AddInParameter(command, "productId", System.Data.DbType.Int32, productId);

            var entity = new ArchivedProduct();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    this.PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }
    }
}

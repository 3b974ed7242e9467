/*
 * Maps uploaded product rows between UploadProduct entities and stored procedures. The overrides
 * give BaseDao insert, select, update and delete procedure names. They also map product, vendor,
 * site, parent-product, child-product and compression fields in both directions. The two list
 * methods read all uploaded products for a site or for an upload batch through the same row
 * mapping.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class UploadedProductDao : BaseDao<UploadProduct>, IUploadedProductDao
    {
        #region Overrides
        protected override string InsertStoredProcedureName { get { return "adminUploadedProduct_AddUploadedProduct"; } }
        protected override string SelectStoredProcedureName { get { return "adminUploadedProduct_GetUploadedProduct"; } }
        protected override string DeleteStoredProcedureName { get { return "adminUploadedProduct_DeleteUploadedProduct"; } }
        protected override string UpdateStoredProcedureName { get { return "adminUploadedProduct_UpdateUploadedProduct"; } }

        /// <summary>
        /// Some column names here differ from the parameter names in PopulateParametersFromEntity,
        /// so each side must be kept in step with its own procedures. For example, FileName is read
        /// from uploaded_file_name but sent as file_name.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, UploadProduct entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.BatchId                     = reader.GetString("batch_id");
            entity.TempProductId               = reader.GetInt32("temp_product_id");
            entity.VenderId                    = reader.GetInt32("vendor_id");
            entity.ProductName                 = reader.GetString("item_name");
            entity.CatalogNumber               = reader.GetString("catalog_number");
            entity.Price                       = reader.GetDecimal("price");
            entity.Url                         = reader.GetString("url");
            entity.FileName                    = reader.GetString("uploaded_file_name");
            entity.SiteId                      = reader.GetInt32("site_id");
            entity.ProductType                 = reader.GetInt32("product_type");
            entity.UploadedParentProductId     = reader.GetInt32("uploaded_parent_product_id");
            entity.IsTempParentProductId       = reader.GetBoolean("is_temp_parent_product_id");
            // The child-product and compression fields are read as plain strings; no parsing
            // happens here.
            entity.ChildProductOnDB            = reader.GetString("child_product_on_db");
            entity.ChildProductOnExcel         = reader.GetString("child_product_on_excel");
            entity.ChildProductOnExcel         = reader.GetString("child_product_on_excel");
            entity.CompressionProductName      = reader.GetString("product_compression_name");
            entity.CompressionGroup            = reader.GetString("product_compression_group");
        }

        /// <summary>
        /// Parameter names here use snake_case, unlike the camelCase names in the other DAOs, and
        /// each must match a parameter declared by the procedures that receive this command. The
        /// base parameters are added first.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, UploadProduct entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "batch_id",             DbType.String,  entity.BatchId);
            db.AddInParameter(command, "temp_product_id",      DbType.Int32,   entity.TempProductId);
            db.AddInParameter(command, "vendor_id",            DbType.Int32,   entity.VenderId);
            db.AddInParameter(command, "item_name",            DbType.String,  entity.ProductName);
            db.AddInParameter(command, "catalog_number",       DbType.String,  entity.CatalogNumber);
            // Price is a decimal sent as DbType.Currency, so the value has to fit the provider's
            // currency type in both range and scale.
            db.AddInParameter(command, "price",                DbType.Currency,entity.Price);
            db.AddInParameter(command, "url",                  DbType.String,  entity.Url);
            db.AddInParameter(command, "file_name",            DbType.String,  entity.FileName);
            db.AddInParameter(command, "site_id",              DbType.Int32,   entity.SiteId);
            db.AddInParameter(command, "product_type",         DbType.Int32,   entity.ProductType);
            // UploadedParentProductId and IsTempParentProductId are always sent together, as an
            // Int32 and a Boolean.
            db.AddInParameter(command, "uploaded_parent_product_id", DbType.Int32,entity.UploadedParentProductId);
            db.AddInParameter(command, "is_temp_parent_product_id",  DbType.Boolean,entity.IsTempParentProductId);
            db.AddInParameter(command, "child_product_on_db",        DbType.String,  entity.ChildProductOnDB);
            db.AddInParameter(command, "child_product_on_excel",     DbType.String,  entity.ChildProductOnExcel);
            db.AddInParameter(command, "product_compression_name",   DbType.String,  entity.CompressionProductName);
            db.AddInParameter(command, "product_compression_group",  DbType.String,  entity.CompressionGroup);
        }
        #endregion

        #region Implementation of IUploadedProductDao
        // Collection
        public UploadedProductCollection GetUploadedProductCollection(int siteId)
        {
            // Reads every uploaded product for a site into a new collection, which is empty when
            // nothing matches. The site id is passed under the name SiteId, with a capital S.
            Database db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminUploadedProduct_GetUploadedProductList");
            db.AddInParameter(cmd, "SiteId", DbType.Int32, siteId);
            var UploadedProductCollection = new UploadedProductCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    var UploadedProduct = new UploadProduct();
                    PopulateEntityFromReader(reader, UploadedProduct);
                    UploadedProductCollection.Add(UploadedProduct);
                }
            }
            return UploadedProductCollection;
        }

        /// <summary>
        /// Uses the same row mapping, keyed by the batch id string, which is passed unchanged.
        /// Returns an empty collection when the batch has no rows.
        /// </summary>
        public UploadedProductCollection GetUploadedProductCollectionByBatchId(string batchId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminUploadedProduct_GetUploadedProductListByBatchId");
            db.AddInParameter(cmd, "batchId", DbType.String, batchId);
            var uploadedProductCollection = new UploadedProductCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    var UploadedProduct = new UploadProduct();
                    PopulateEntityFromReader(reader, UploadedProduct);
                    uploadedProductCollection.Add(UploadedProduct);
                }
            }
            return uploadedProductCollection;
        }
        #endregion Implementation of IUploadedProductDao
    }
}

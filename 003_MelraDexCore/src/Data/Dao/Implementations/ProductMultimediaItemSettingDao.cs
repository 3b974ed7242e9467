/*
 * Stores name and value settings attached to product multimedia items. Inherited BaseDao
 * operations use the four procedure names given here. Save is overridden so that saving a setting
 * first marks the owning product's content as modified, reaching the item and the product through
 * DaoFactory. The added methods list or delete settings by multimedia item id and delete them by
 * site id. A further method passes an optional last-run date to a scheduler procedure.
 */
#region Using Directives

using System;
using System.Text;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;


using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ProductMultimediaItemSettingDao : BaseDao<ProductMultimediaItemSetting>, IProductMultimediaItemSettingDao, IDao<ProductMultimediaItemSetting>
    {
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminProduct_AddProductMultimediaItemSetting";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicProduct_GetProductMultimediaItemSettingDetail";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminProduct_UpdateProductMultimediaItemSetting";
            }
        }

        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminProduct_DeleteProductMultimediaItemSetting";
            }
        }

        /// <summary>
        /// Column product_multimedia_item_id maps to MultimediaItemId, and the matching parameter
        /// below is productMultimediaItemId; all three names must stay in step with the procedures.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductMultimediaItemSetting entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.MultimediaItemId = reader.GetInt32("product_multimedia_item_id");
            entity.Name = reader.GetString("name");
            entity.Value = reader.GetString("value");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductMultimediaItemSetting entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "productMultimediaItemId", DbType.Int32, entity.MultimediaItemId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "value", DbType.String, entity.Value);
        }

        /// <summary>
        /// Looks up the parent ProductMultimediaItem by entity.MultimediaItemId; when the item
        /// exists, flags its product's content as modified, passing the product id as a string. If
        /// no item is found, the flag step is skipped and the setting is still saved. The flag is
        /// set before base.Save runs, so it stays set even if the save then throws. Each call
        /// creates a new DaoFactory.
        /// </summary>
        public override void Save(ProductMultimediaItemSetting entity)
        {
            DaoFactory daoFactory = new DaoFactory();
            ProductMultimediaItem productMultimediaItem = daoFactory.CreateDao<IProductMultimediaItemDao>().GetById(entity.MultimediaItemId);
            if (productMultimediaItem != null)
            {
                daoFactory.CreateDao<IProductDao>().UpdateProductContentModifiedStatus(productMultimediaItem.ProductId.ToString(), true);
            }
            base.Save(entity);
        }
        
        /// <summary>
        /// Returns all settings for one multimedia item, or an empty collection when the item has
        /// none.
        /// </summary>
        public ProductMultimediaItemSettingCollection GetProductMultimediaItemSettings(int productMultimediaItemId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminProduct_GetProductMultimediaItemSettingByProductMultimediaItemIdList");

            database.AddInParameter(dbCommand, "productMultimediaItemId", DbType.Int32, productMultimediaItemId);

            ProductMultimediaItemSettingCollection collection = new ProductMultimediaItemSettingCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ProductMultimediaItemSetting entity = new ProductMultimediaItemSetting();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }
        
        /// <summary>
        /// Bulk delete of the settings the procedure ties to the item; unlike Save, it does not
        /// touch the product's content-modified flag.
        /// </summary>
        public void DeleteProductMultimediaItemSettings(int productMultimediaItemId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminProduct_DeleteProductMultimediaItemSettingByProductMultimediaItemIdList");

            database.AddInParameter(dbCommand, "productMultimediaItemId", DbType.Int32, productMultimediaItemId);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Deletes by site through its own procedure and, like the delete above, leaves product
        /// flags unchanged.
        /// </summary>
        public void DeleteProductMultimediaItemSettingsBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminProduct_DeleteProductMultimediaItemSettingBySiteIdList");

            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// The ternary casts to object so both branches share a type; a null date is sent as
        /// DBNull.Value, so the procedure receives SQL NULL rather than a default DateTime.
        /// </summary>
        public void UpdateProductContentModified(DateTime? taskLastRunDate)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByMultimediaItemSetting");

            database.AddInParameter(dbCommand, "taskLastRunDate", DbType.DateTime, taskLastRunDate.HasValue ? taskLastRunDate.Value : (object)DBNull.Value);

            database.ExecuteNonQuery(dbCommand);
        }
    }
}

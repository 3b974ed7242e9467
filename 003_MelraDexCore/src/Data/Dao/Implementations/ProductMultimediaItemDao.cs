/*
 * Maps product multimedia items, each with a product id, media type, title, thumbnail link and
 * sort order, to and from stored procedure rows and parameters. Save is overridden so that the
 * owning product is flagged as content-modified, through an IProductDao created by DaoFactory,
 * before the base save runs. The other methods list the items of a product and delete all items of
 * a site. One more method runs a scheduler procedure that updates product content-modified state
 * from multimedia items, given the last task run date.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using System.Data.Common;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ProductMultimediaItemDao : BaseDao<ProductMultimediaItem>, IProductMultimediaItemDao
    {

        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProductMultimediaItem"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminProduct_GetProductMultimediaItemDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProductMultimediaItem"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProductMultimediaItem"; }
        }

        /// <summary>
        /// The parameter names mix snake_case ("thumbnail_link", "sort_order") with camel case
        /// ("productId"), and each must match the insert and update procedures exactly.
        /// </summary>
        protected override void PopulateParametersFromEntity(
            Database db,
            DbCommand command,
            ProductMultimediaItem entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
            // The enum is sent as its Int32 value but read back from a byte column in
            // PopulateEntityFromReader. For example, a value of 3 is sent as 3 and returns through
            // GetByte as (MultimediaType)3.
            db.AddInParameter(command, "type", DbType.Int32, (int)entity.MultimediaType);
            db.AddInParameter(command, "title", DbType.String, entity.Title);
            db.AddInParameter(command, "thumbnail_link", DbType.String, entity.ThumbnailImageSource);
            db.AddInParameter(command, "sort_order", DbType.Int32, entity.SortOrder);
        }

        protected override void PopulateEntityFromReader(
            NullableDataReader reader,
            ProductMultimediaItem entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ProductId = reader.GetInt32("product_id");
            entity.MultimediaType = (MultimediaType)reader.GetByte("type");
            entity.Title = reader.GetString("title");
            entity.ThumbnailImageSource = reader.GetString("thumbnail_link");
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        /// <summary>
        /// The product flag call is made before base.Save is attempted, so it has already run if
        /// the save itself throws. ProductId is passed as a string, so 42 becomes "42".
        /// </summary>
        public override void Save(ProductMultimediaItem entity)
        {
            DaoFactory daoFactory = new DaoFactory();
            daoFactory.CreateDao<IProductDao>().UpdateProductContentModifiedStatus(
                entity.ProductId.ToString(), 
                true);

            base.Save(entity);
        }

        /// <summary>
        /// Returns the items of one product in the order the procedure yields them, or an empty
        /// collection when the product has none.
        /// </summary>
        public ProductMultimediaItemCollection GetProductMultimediaItems(int productId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetProductMultimediaItemByProductIdList");

            database.AddInParameter(command, "productId", DbType.Int32, productId);

            ProductMultimediaItemCollection collection = new ProductMultimediaItemCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductMultimediaItem multimediaItem = new ProductMultimediaItem();
                    this.PopulateEntityFromReader(reader, multimediaItem);
                    collection.Add(multimediaItem);
                }
            }

            return collection;
        }
        /// <summary>
        /// Despite the plural name, this takes a site id and removes every multimedia item of that
        /// site in a single ExecuteNonQuery call.
        /// </summary>
        public void DeleteProductMultimediaItems(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_DeleteProductMultimediaItemBySiteIdList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }



        /// <summary>
        /// The ternary boxes the date as object so that both branches share one type, and it sends
        /// DBNull.Value explicitly when no date is given. The procedure decides how a missing last
        /// run date is treated.
        /// </summary>
        public void UpdateProductContentModified(DateTime? taskLastRunDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductMultimediaItem");

            database.AddInParameter(command, "taskLastRunDate", DbType.DateTime, taskLastRunDate.HasValue ? (object)taskLastRunDate.Value : DBNull.Value);

            database.ExecuteNonQuery(command);
        }
    }
}

/*
 * Provides data access for ProductUrl rows, which link a product to a URL and hold four 64-bit
 * country flag columns. The base class runs insert, select, update and delete through the
 * stored-procedure names and the two populate overrides. The other methods call their own
 * procedures through Enterprise Library. Save first marks the product's content as modified
 * through IProductDao and then saves. RestoreProductUrl reuses the entity parameter mapping and
 * adds the row's id and creation time.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System.Data;
    using System.Data.Common;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;

    public class ProductUrlDao : BaseDao<ProductUrl>, IProductUrlDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProductUrl"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetProductUrlDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProductUrl"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProductUrl"; }
        }

        /// <summary>
        /// The four country flags are read as Int64, so the columns must hold bigint-sized values.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductUrl entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ProductId = reader.GetInt32("product_id");
            entity.UrlId = reader.GetInt32("url_id");
            entity.CountryFlag1 = reader.GetInt64("country_flag1");
            entity.CountryFlag2 = reader.GetInt64("country_flag2");
            entity.CountryFlag3 = reader.GetInt64("country_flag3");
            entity.CountryFlag4 = reader.GetInt64("country_flag4");
        }

        /// <summary>
        /// Every insert and update sends all four country flags along with the product and URL ids.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductUrl entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
            db.AddInParameter(command, "urlId", DbType.Int32, entity.UrlId);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, entity.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, entity.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, entity.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, entity.CountryFlag4);
        }

        /// <summary>
        /// As in the search-option DAO, the product is marked content-modified before base.Save
        /// runs, and the two writes happen in separate calls.
        /// </summary>
        public override void Save(ProductUrl entity)
        {
            var daoFactory = new DaoFactory();
            var productDao = daoFactory.CreateDao<IProductDao>();
            productDao.UpdateProductContentModifiedStatus(entity.ProductId.ToString(), true);
            base.Save(entity);
        }

        /// <summary>
        /// Returns an empty collection when the product has no URLs, because the loop adds nothing.
        /// </summary>
        public ProductUrlCollection GetProductUrls(int productId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicProduct_GetProductUrlByProductIdList");
            database.AddInParameter(command, "productId", DbType.Int32, productId);

            var items = new ProductUrlCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var productUrl = new ProductUrl();
                    PopulateEntityFromReader(reader, productUrl);
                    items.Add(productUrl);
                }
            }
            return items;
        }

        /// <summary>
        /// Despite its name, this method takes a site id and deletes through the procedure keyed by
        /// site.
        /// </summary>
        public void DeleteProductToUrl(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_DeleteProductUrlBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        public void UpdateProductContentModified(System.DateTime? taskLastRunDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductToUrl");
            // A null date is passed as DBNull so the procedure receives SQL NULL.
            database.AddInParameter(command, "taskLastRunDate", DbType.DateTime, taskLastRunDate.HasValue ? (object)taskLastRunDate.Value : System.DBNull.Value);
            database.ExecuteNonQuery(command);
        }

        // Restore product url procedure.
        public void RestoreProductUrl(ProductUrl productUrl)
        {
           var database = DatabaseFactory.CreateDatabase();
           const string storeProcedure = "adminProduct_RestoreProductUrl";
           var command = database.GetStoredProcCommand(storeProcedure); 
           // Reuses the entity-to-parameter mapping used for saves, then adds productUrlId and
           // created. The procedure thus gets the row's existing id and creation time along with
           // its current field values.
           this.PopulateParametersFromEntity(database, command, productUrl);
           database.AddInParameter(command, "productUrlId", DbType.Int32, productUrl.Id);
           database.AddInParameter(command, "created", DbType.DateTime, productUrl.Created);
           database.ExecuteNonQuery(command);
        }
    }
}

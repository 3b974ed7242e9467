/*
 * Maps product vendor price rows between stored procedures and ProductVendorPrice entities, on top
 * of the insert, select, update and delete flow inherited from BaseDao. The four overridden name
 * properties choose the procedures for that flow. PopulateEntityFromReader and
 * PopulateParametersFromEntity hold the one mapping between columns, parameters and entity fields,
 * and every read method below reuses it. Save and SaveWithContentModifiedStatus first look up the
 * linked product vendor through DaoFactory and may flag its product as content-modified before
 * handing off to the base save. The list methods each open a database from DatabaseFactory, run
 * one procedure and return a collection or a dictionary keyed by vendor link or product id.
 */
using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class ProductVendorPriceDao : BaseDao<ProductVendorPrice>, IProductVendorPriceDao
    {
        /// <summary>
        /// Each name must match a stored procedure in the database exactly, because the string is
        /// passed as it stands when the command is built.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProductVendorPrice"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetProductVendorPriceDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProductVendorPrice"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProductVendorPrice"; }
        }

        /// <summary>
        /// Looks up the product vendor behind entity.ProductVendorId and, if one exists, marks its
        /// product as content-modified before saving. A missing vendor link only skips the flag;
        /// the save still runs. The flag is written first, so a save that then fails leaves the
        /// product already marked.
        /// </summary>
        public override void Save(ProductVendorPrice entity)
        {
            var daoFactory = new DaoFactory();
            var productVendor = daoFactory.CreateDao<IProductVendorDao>().GetById(entity.ProductVendorId);
            if (productVendor != null)
            {
                // The product id goes over as a string because UpdateProductContentModifiedStatus
                // takes a string id.
                daoFactory.CreateDao<IProductDao>().UpdateProductContentModifiedStatus(productVendor.ProductId.ToString(), true);
            }
            base.Save(entity);
        }

        /// <summary>
        /// Works like Save, but the caller decides whether the product gets flagged. With
        /// contentModified false the vendor lookup still runs, yet nothing is flagged and only the
        /// base save happens.
        /// </summary>
        public void SaveWithContentModifiedStatus(ProductVendorPrice productVendorPrice, bool contentModified)
        {
            var daoFactory = new DaoFactory();
            var productVendor = daoFactory.CreateDao<IProductVendorDao>().GetById(productVendorPrice.ProductVendorId);
            // The flag is set only when the vendor link was found and the caller asked for it;
            // both operands are plain booleans, so neither side can throw.
            if (productVendor != null & contentModified)
            {
                daoFactory.CreateDao<IProductDao>().UpdateProductContentModifiedStatus(productVendor.ProductId.ToString(), true);
            }
            base.Save(productVendorPrice);
        }

        /// <summary>
        /// Called for every row by the read methods here, so each procedure that feeds them must
        /// return these column names, plus whatever the base mapping reads.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductVendorPrice entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.ProductVendorId = reader.GetInt32("product_to_vendor_id");
            entity.CurrencyId = reader.GetInt32("currency_id");
            entity.Price = reader.GetDecimal("price");
            // The four 64-bit country flag columns are copied as they are; they pair with the four
            // flag values a GeoLocation supplies in the location query below.
            entity.CountryFlag1 = reader.GetInt64("country_flag1");
            entity.CountryFlag2 = reader.GetInt64("country_flag2");
            entity.CountryFlag3 = reader.GetInt64("country_flag3");
            entity.CountryFlag4 = reader.GetInt64("country_flag4");
        }

        /// <summary>
        /// The parameter names must match the insert, update and restore procedures, since all
        /// three get their field parameters from this method after the base parameters.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductVendorPrice entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "productVendorId", System.Data.DbType.Int32, entity.ProductVendorId);
            db.AddInParameter(command, "currencyId", System.Data.DbType.Int32, entity.CurrencyId);
            db.AddInParameter(command, "price", System.Data.DbType.Decimal, entity.Price);
            db.AddInParameter(command, "countryFlag1", System.Data.DbType.Int64, entity.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", System.Data.DbType.Int64, entity.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", System.Data.DbType.Int64, entity.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", System.Data.DbType.Int64, entity.CountryFlag4);
        }

        /// <summary>
        /// Returns every price row for one product vendor link; if no rows match, the result is an
        /// empty collection, never null.
        /// </summary>
        public ProductVendorPriceCollection GetProductVendorPrices(int productVendorId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicProduct_GetProductVendorPriceByProductVendorIdList");

            db.AddInParameter(command, "productVendorId", System.Data.DbType.Int32, productVendorId);

            var productVendorPrices = new ProductVendorPriceCollection();

            // The using block disposes the wrapped reader, and with it the connection's result
            // set, even when mapping a row throws.
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var productVendorPrice = new ProductVendorPrice();

                    PopulateEntityFromReader(reader, productVendorPrice);

                    productVendorPrices.Add(productVendorPrice);
                }
            }

            return productVendorPrices;
        }

        /// <summary>
        /// GetProductVendorPrices(string productVendorIds, GeoLocation location)
        /// </summary>
        public ProductVendorPriceCollection GetProductVendorPrices(string productVendorIds, GeoLocation location)
        {
            // Sends the id list as a single string plus the four country flags of the location;
            // the procedure does the splitting and the location matching, and this method only
            // maps the rows it returns.
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicProduct_GetProductVendorPriceByProductVendorIdsGeoLocationList");

            db.AddInParameter(command, "productVendorIds", System.Data.DbType.String, productVendorIds);
            db.AddInParameter(command, "countryFlag1", System.Data.DbType.Int64, location.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", System.Data.DbType.Int64, location.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", System.Data.DbType.Int64, location.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", System.Data.DbType.Int64, location.CountryFlag4);

            var productVendorPrices = new ProductVendorPriceCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var productVendorPrice = new ProductVendorPrice();

                    PopulateEntityFromReader(reader, productVendorPrice);

                    productVendorPrices.Add(productVendorPrice);
                }
            }

            return productVendorPrices;
        }

        public void DeleteProductVendorPriceBySiteIdList(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminProduct_DeleteProductVendorPriceBySiteIdList");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        public void DeleteProductVendorPriceByProductVendorId(int productVendorId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminProduct_DeleteProductVendorPriceByProductVendorId");

            database.AddInParameter(command, "productVendorId", System.Data.DbType.Int32, productVendorId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Loads prices for many vendor links at once and groups them by ProductVendorId. For
        /// example, rows with ids 5, 5 and 8 give {5: two prices, 8: one price}. Ids in the input
        /// string that return no rows get no key at all.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ProductVendorPriceCollection> GetProductVendorPrices(string productVendorIds)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminProduct_GetProductVendorPricesByProductVendorIdsList");

            db.AddInParameter(command, "productVendorIds", System.Data.DbType.String, productVendorIds);

            var productVendorPrices = new System.Collections.Generic.Dictionary<int, ProductVendorPriceCollection>();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var productVendorPrice = new ProductVendorPrice();

                    PopulateEntityFromReader(reader, productVendorPrice);

                    // A new collection is created the first time an id appears, so repeated rows
                    // for the same link add to one list and don't overwrite it.
                    if (!productVendorPrices.ContainsKey(productVendorPrice.ProductVendorId))
                    {
                        productVendorPrices.Add(productVendorPrice.ProductVendorId, new ProductVendorPriceCollection());
                    }

                    productVendorPrices[productVendorPrice.ProductVendorId].Add(productVendorPrice);
                }
            }

            return productVendorPrices;

        }

        /// <summary>
        /// Groups price rows by the product_id column, which the entity does not store, so the key
        /// has to be read straight from the reader. Rows for product 7 through vendor links 3 and 4
        /// plus one row for product 9 give {7: two prices, 9: one price}.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ProductVendorPriceCollection> GetProductVendorPriceCollectionByProductIdList(string productIds)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminProduct_GetProductVendorPriceByProductIdList");

            db.AddInParameter(command, "productIds", System.Data.DbType.String, productIds);

            var productVendorPriceCollectionByProductId = new System.Collections.Generic.Dictionary<int, ProductVendorPriceCollection>();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var productVendorPrice = new ProductVendorPrice();

                    // Read before the entity mapping and used only as the dictionary key;
                    // ProductVendorPrice has no field for it.
                    var productId = reader.GetInt32("product_id");

                    PopulateEntityFromReader(reader, productVendorPrice);

                    if (!productVendorPriceCollectionByProductId.ContainsKey(productId))
                    {
                        productVendorPriceCollectionByProductId.Add(productId, new ProductVendorPriceCollection());
                    }

                    productVendorPriceCollectionByProductId[productId].Add(productVendorPrice);
                }
            }

            return productVendorPriceCollectionByProductId;
        }

        public void UpdateProductContentModified(DateTime? taskLastRunDate)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductToVendorToPrice");

            // A null date becomes DBNull so the procedure gets SQL NULL. The cast to object gives
            // both branches of the conditional one common type.
            db.AddInParameter(command, "taskLastRunDate", System.Data.DbType.DateTime, (taskLastRunDate.HasValue) ? (object)taskLastRunDate.Value : System.DBNull.Value);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Restores a price row through its own procedure. It reuses the normal field parameters
        /// and then adds the row's id and original creation time, which that procedure needs on top
        /// of the usual fields.
        /// </summary>
        public void RestoreProductVendorPrice(ProductVendorPrice productVendorPrice)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminProduct_RestoreProductVendorPrice");


            PopulateParametersFromEntity(db, command, productVendorPrice);

            db.AddInParameter(command, "productVendorPriceId", System.Data.DbType.Int32, productVendorPrice.Id);
            db.AddInParameter(command, "created", System.Data.DbType.DateTime, productVendorPrice.Created);

            db.ExecuteNonQuery(command);
        }
    }
}

/*
 * Maps product parameter rows to ProductParameter entities and back, on top of BaseDao's
 * stored-procedure create, read, update and delete. The four name overrides supply procedures for
 * those base operations. PopulateEntityFromReader and PopulateParametersFromEntity translate
 * between result columns and command parameters, and every read method in the class reuses the
 * same reader mapping. Save first marks the owning product's content as modified through
 * IProductDao and only then delegates to the base save. Each remaining method opens the default
 * database, builds one stored-procedure command, and either reads rows into new entities or runs a
 * non-query.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using Collections.ParameterCollections;
    using Entities;
    using Entities.Parameters;
    using Interception;
    using Interfaces;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System.Data;
    using System.Data.Common;

	[Interceptor(typeof(MelraDex.Core.Caching.CachingInterceptor))]
    public sealed class ProductParameterDao : BaseDao<ProductParameter>, IProductParameterDao
    {
        /// <summary>
        /// Stored procedure names handed to BaseDao through these overrides for insert, select,
        /// update and delete; each must match a procedure that exists in the database.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProductParameter"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetProductParameterDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProductParameter"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProductParameter"; }
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductParameter entity)
        {
            // Base columns are mapped first, then the three below. Every reading method in this
            // class calls this mapping, so each procedure it reads from must return product_id,
            // parameter_type_id and product_parameter_value.
            base.PopulateEntityFromReader(reader, entity);
            entity.ProductId = reader.GetInt32("product_id");
            // The integer is cast straight to the enum, so a type id with no matching
            // ParameterType member still becomes an enum value without any error here.
            entity.ParameterType = (ParameterType) reader.GetInt32("parameter_type_id");
            entity.ParameterValue = reader.GetString("product_parameter_value");
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductParameter entity)
        {
            // Base parameters are added first and these three after; their names must match the
            // parameter names of the insert and update procedures.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
            db.AddInParameter(command, "parameterTypeId", DbType.Int32, entity.ParameterType);
            db.AddInParameter(command, "productParameterValue", DbType.String, entity.ParameterValue);
        }

        /// <summary>
        /// Overrides the base save so that every save through this DAO also flags the owning
        /// product as content-modified.
        /// </summary>
        public override void Save(ProductParameter entity)
        {
            // A new factory and product DAO are created on each call; nothing is kept between
            // saves.
            DaoFactory factory = new DaoFactory();
            IProductDao productDao = factory.CreateDao<IProductDao>();
            // The int id becomes its decimal string, e.g. 42 becomes "42", because this call takes
            // ids as a string. The flag is written before the parameter row, and nothing in this
            // method undoes it if base.Save then fails.
            productDao.UpdateProductContentModifiedStatus(entity.ProductId.ToString(), true);
            base.Save(entity);
        }

        /// <summary>
        /// Gets the product parameters by product id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        public ProductParameterCollection GetProductParametersByProductId(int productId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductParametersByProductIdList");

            db.AddInParameter(command, "productId", DbType.Int32, productId);

            ProductParameterCollection collection = new ProductParameterCollection();

            // Each row becomes a new entity, added in the order the procedure returns them; no
            // rows gives an empty collection, never null.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductParameter entity = new ProductParameter();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes the product parameter list by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteProductParameterListBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_DeleteProductParameterBySiteIdList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            // The affected row count returned by ExecuteNonQuery is discarded, so a site with no
            // parameters passes silently.
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the product parameter.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="parameterType">Type of the parameter.</param>
        public ProductParameter GetProductParameter(int productId, ParameterType parameterType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductParameterByProductIdParameterTypeIdDetail");

            db.AddInParameter(command, "productId", DbType.Int32, productId);
            db.AddInParameter(command, "parameterTypeId", DbType.Int32, (int)parameterType);

            // Stays null when the procedure returns no row, so callers must check for null before
            // use.
            ProductParameter entity = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is read; any further rows for the same product and type are
                // ignored.
                if (reader.Read())
                {
                    entity = new ProductParameter();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Gets the product parameters.
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        public ProductParameterCollection GetProductParameters(string productIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetProductParameterByProductIdsList");

            // The whole id list travels as one string parameter; how it is split is left to the
            // stored procedure.
            db.AddInParameter(command, "productIds", DbType.String, productIds);

            ProductParameterCollection collection = new ProductParameterCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductParameter entity = new ProductParameter();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Updates the parameter value of the given parameter type for the product id list.
        /// </summary>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <param name="productIdList">The product id list.</param>
        /// <param name="value">The value.</param>
        public void UpdateProductParamterValueByParameterTypeProductIdList(ParameterType parameterType, string productIdList, string value)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_UpdateProductParamterValueByParameterTypeProductIdList");

            // These parameter names must match the stored procedure's own names exactly, including
            // their spelling.
            db.AddInParameter(command, "paramterType", DbType.Int32, (int)parameterType);
            db.AddInParameter(command, "productIds", DbType.String, productIdList);
            db.AddInParameter(command, "newValue", DbType.String, value);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Updates the product content modified.
        /// </summary>
        /// <param name="taskLastRunDate">The task last run date.</param>
        public void UpdateProductContentModified(System.Nullable<System.DateTime> taskLastRunDate)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductParameter");

            // A null date is sent as DBNull.Value; the cast to object gives both branches of the
            // conditional a common type, which DateTime and DBNull lack.
            db.AddInParameter(command, "taskLastRunDate", DbType.DateTime, taskLastRunDate != null ? (object)taskLastRunDate.Value : System.DBNull.Value);

            db.ExecuteNonQuery(command);
        }
    }
}

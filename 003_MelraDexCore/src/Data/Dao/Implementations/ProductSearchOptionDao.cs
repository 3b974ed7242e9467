/*
 * Provides data access for ProductSearchOption rows, which link a product to a search option with
 * a locked flag. The base class handles insert, select, update and delete through the four
 * stored-procedure names and the two populate overrides. The other methods each build an
 * Enterprise Library stored-procedure command and then either map rows through
 * PopulateEntityFromReader or execute the command without results. Saves go through IProductDao
 * first, which marks the product's content as modified. The class carries an Interceptor attribute
 * naming CachingInterceptor.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System.Data;
    using System.Data.Common;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;

    using MelraDex.Core.Interception;

    [Interceptor(typeof(MelraDex.Core.Caching.CachingInterceptor))]
	public sealed class ProductSearchOptionDao : BaseDao<ProductSearchOption>, IProductSearchOptionDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminSearchCategory_AddProductSearchOption"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicSearchCategory_GetProductSearchOptionDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminSearchCategory_UpdateProductSearchOption"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminSearchCategory_DeleteProductSearchOption"; }
        }

        /// <summary>
        /// The base class fills its shared fields first. Every result set read here must also
        /// contain product_id, search_option_id and locked.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductSearchOption entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ProductId = reader.GetInt32("product_id");
            entity.SearchOptionId = reader.GetInt32("search_option_id");
            entity.Locked = reader.GetBoolean("locked");
        }

        /// <summary>
        /// These parameter names must match the insert and update procedures' parameter names,
        /// after whatever the base class adds.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductSearchOption entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
            db.AddInParameter(command, "searchOptionId", DbType.Int32, entity.SearchOptionId);
            db.AddInParameter(command, "locked", DbType.Boolean, entity.Locked);
        }

        /// <summary>
        /// The product's content-modified flag is written through a separate IProductDao call
        /// before base.Save runs. The flag is therefore already set even if the save that follows
        /// does not complete.
        /// </summary>
        public override void Save(ProductSearchOption entity)
        {
            var daoFactory = new DaoFactory();
            var productDao = daoFactory.CreateDao<IProductDao>();
            productDao.UpdateProductContentModifiedStatus(entity.ProductId.ToString(), true);
            
            base.Save(entity);
        }

        /// <summary>
        /// Marks the content as modified only when contentModified is true. It calls base.Save
        /// directly, skipping this class's Save override, which would otherwise set the flag
        /// unconditionally.
        /// </summary>
        public void SaveWithContentModifiedStatus(ProductSearchOption productSearchOption, bool contentModified)
        {
            var daoFactory = new DaoFactory();
            var productDao = daoFactory.CreateDao<IProductDao>();
            if (contentModified)
            {
                productDao.UpdateProductContentModifiedStatus(productSearchOption.ProductId.ToString(), true);
            }

            base.Save(productSearchOption);
        }

        public ProductSearchOptionCollection GetProductSearchOptionsByProductId(int productId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetProductSearchOptionsByProductIdList");
            database.AddInParameter(command, "productId", DbType.Int32, productId);
            // The totalCount output parameter is read only after the reader is disposed. ADO.NET
            // fills output parameters only once the result set has been closed.
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            var items = new ProductSearchOptionCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var productSearchOption = new ProductSearchOption();
                    PopulateEntityFromReader(reader, productSearchOption);
                    items.Add(productSearchOption);
                }
            }
            // The "as int?" cast turns a DBNull or non-int value into a null TotalCount rather
            // than throwing.
            items.TotalCount = database.GetParameterValue(command, "totalCount") as int?;
            return items;
        }

        /// <summary>
        /// Uses the same row mapping as the product-id lookup, but this procedure returns no total
        /// count, so TotalCount is left unset.
        /// </summary>
        public ProductSearchOptionCollection GetProductSearchOptionsByCategorySearchGroupId(int searchGroupId, int categoryId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearchCategory_GetProductSearchOptionsByCategorySearchGroupIdList");
            database.AddInParameter(command, "searchGroupId", DbType.Int32, searchGroupId);
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);      

            var items = new ProductSearchOptionCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var productSearchOption = new ProductSearchOption();
                    PopulateEntityFromReader(reader, productSearchOption);
                    items.Add(productSearchOption);
                }
            }
            return items;
        }

        public void DeleteProductSearchOptionsByProductId(int productId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearchCategory_DeleteProductSearchOptionsByProductId");
            database.AddInParameter(command, "productId", DbType.Int32, productId);

            database.ExecuteNonQuery(command);
        }

        public void DeleteProductSearchOptionsBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminSearchCategory_DeleteProductSearchOptionsBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Returns the procedure's productExists output flag rather than a count. searchOptionIds
        /// goes to the procedure as one string, together with optionCount.
        /// </summary>
        public bool GetProductCountBySearchOptionIdsAndCategoryId(int categoryId, string searchOptionIds, int optionCount)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicSearch_GetProductCountBySearchOptionIdsAndCategoryId");
            database.AddInParameter(command, "searchCategoryId", DbType.Int32, categoryId);
            database.AddInParameter(command, "optionCount", DbType.Int32, optionCount);
            database.AddInParameter(command, "searchOptionsIds", DbType.String, searchOptionIds);
            database.AddOutParameter(command, "productExists", DbType.Boolean, 0);
            database.ExecuteNonQuery(command);
            return (bool)database.GetParameterValue(command, "productExists");   
        }

        public void UpdateProductContentModified(System.DateTime? taskLastRunDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductToSerachOption");
            // A null taskLastRunDate is sent as DBNull, so the procedure receives SQL NULL instead
            // of a default date.
            database.AddInParameter(command, "taskLastRunDate", DbType.DateTime, taskLastRunDate.HasValue ? (object)taskLastRunDate.Value : System.DBNull.Value);
            database.ExecuteNonQuery(command);
        }

        public ProductSearchOption GetProductSearchOptionByProductIdAndSearchOptionId(int productId, int searchOptionId)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProductSearchOption_GetProductSearchOptionByProductIdAndSearchOptionId");
            database.AddInParameter(command, "productId", DbType.Int32, productId);
            database.AddInParameter(command, "searchOptionId", DbType.Int32, searchOptionId);
            
            ProductSearchOption productSearchOption = null;
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // Only the first row is mapped. The method returns null when the procedure returns
                // no row.
                if (reader.Read())
                {
                    productSearchOption = new ProductSearchOption();
                    PopulateEntityFromReader(reader, productSearchOption);                  
                }
            }
            return productSearchOption;
        }
    }
}

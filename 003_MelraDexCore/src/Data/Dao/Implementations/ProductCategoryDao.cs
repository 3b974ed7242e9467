/*
 * Stores and queries the links between products and categories through stored procedures, mapping
 * each row to a ProductCategory that carries a product id and a category id. BaseDao runs the
 * generic operations with the procedure names and Populate overrides defined here. Both save paths
 * can first set the linked product's content-modified status through an IProductDao obtained from
 * a new DaoFactory, then save through BaseDao. The other methods each create a database from
 * DatabaseFactory, bind their ids and run one procedure, either mapping rows with
 * PopulateEntityFromReader or executing without a result. The class carries an Interceptor
 * attribute naming CachingInterceptor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Interception;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class ProductCategoryDao : BaseDao<ProductCategory>, IProductCategoryDao
    {
        /// <summary>
        /// Procedure names handed to BaseDao for the inherited add, detail, update and delete of
        /// one link.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProductCategory"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetProductCategoryDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProductCategory"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProductCategory"; }
        }

        /// <summary>
        /// Binds productId and categoryId after the base parameters; the names must match the add
        /// and update procedures.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductCategory entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
            db.AddInParameter(command, "categoryId", DbType.Int32, entity.CategoryId);
        }

        /// <summary>
        /// Shared by every read method in this class, so renaming a column here changes the mapping
        /// for all of them at once.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductCategory entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.ProductId = reader.GetInt32("product_id");
            entity.CategoryId = reader.GetInt32("category_id");
        }

        /// <summary>
        /// Sets the product's content-modified status before saving the link. This is a separate
        /// call made before base.Save, so it has already happened if the save then fails. ProductId
        /// is passed in string form because UpdateProductContentModifiedStatus takes a string.
        /// </summary>
        public override void Save(ProductCategory entity)
        {
            DaoFactory daoFactory = new DaoFactory();
            daoFactory.CreateDao<IProductDao>().UpdateProductContentModifiedStatus(entity.ProductId.ToString(), true);

            base.Save(entity);
        }

        /// <summary>
        /// Calls base.Save directly rather than this class's Save, which would set the status
        /// unconditionally; with contentModified false the product's status is left untouched.
        /// </summary>
        public void SaveWithContentModifiedStatus(ProductCategory productToCategory, bool contentModified)
        {
            DaoFactory daoFactory = new DaoFactory();
            IProductDao productDao = daoFactory.CreateDao<IProductDao>();

            if (contentModified)
            {
                productDao.UpdateProductContentModifiedStatus(productToCategory.ProductId.ToString(), true);
            }

            base.Save(productToCategory);
        }

        /// <summary>
        /// Every row overwrites entity, so if the procedure returns several rows the last one wins;
        /// returns null when there are none. GetProductCategoryByProductIdAndCategoryId uses a
        /// different procedure and keeps the first row instead.
        /// </summary>
        public ProductCategory GetByProductIdAndCategoryId(int productId, int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("publicProduct_GetProductCategoryByProductIdCategoryIdDetail");
            db.AddInParameter(dbCommand, "productId", DbType.Int32, productId);
            db.AddInParameter(dbCommand, "categoryId", DbType.Int32, categoryId);

            ProductCategory entity = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    entity = new ProductCategory();
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }

        /// <summary>
        /// One procedure call deletes by category; the affected-row count from ExecuteNonQuery is
        /// not returned, so callers cannot tell whether any links existed.
        /// </summary>
        public void DeleteProductCategoryByCategoryId(int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminProduct_DeleteProductCategoryByCategoryId");
            db.AddInParameter(dbCommand, "categoryId", DbType.Int32, categoryId);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Deletes links by site id; which links belong to a site is resolved inside the procedure,
        /// and the affected count is discarded.
        /// </summary>
        public void DeleteProductCategoryListBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminProduct_DeleteProductCategoryBySiteIdList");
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// All links for one category, in the order the procedure returns them; an empty collection
        /// when there are none.
        /// </summary>
        public ProductCategoryCollection GetProductCategories(int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminProduct_GetProductCategoryByCategoryIdList");

            db.AddInParameter(dbCommand, "categoryId", DbType.Int32, categoryId);

            ProductCategoryCollection productCategories = new ProductCategoryCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ProductCategory productCategory = new ProductCategory();
                    PopulateEntityFromReader(reader, productCategory);
                    productCategories.Add(productCategory);
                }
            }
            return productCategories;
        }

        /// <summary>
        /// Same row mapping as GetProductCategories, filtered by product instead of category.
        /// </summary>
        public ProductCategoryCollection GetProductCategoriesForProduct(int productId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminProduct_GetProductCategoryByProductIdList");

            db.AddInParameter(dbCommand, "productId", DbType.Int32, productId);

            ProductCategoryCollection productCategories = new ProductCategoryCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ProductCategory productCategory = new ProductCategory();
                    PopulateEntityFromReader(reader, productCategory);
                    productCategories.Add(productCategory);
                }
            }
            return productCategories;
        }

        /// <summary>
        /// productIds is bound as one string parameter and interpreted by the procedure. Rows are
        /// grouped by ProductId: rows for products 5, 5 and 7 give keys 5 and 7 holding two entries
        /// and one entry. A product with no rows gets no key, so callers need ContainsKey or
        /// TryGetValue.
        /// </summary>
        public Dictionary<int, ProductCategoryCollection> GetProductCategoriesForProducts(string productIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminProduct_GetProductCategoryByProductIdsList");

            db.AddInParameter(dbCommand, "productIds", DbType.String, productIds);

            var productCategories = new Dictionary<int, ProductCategoryCollection>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ProductCategory productCategory = new ProductCategory();
                    PopulateEntityFromReader(reader, productCategory);

                    // The first row seen for a product creates its collection; later rows for that
                    // product append to it.
                    if (productCategories.ContainsKey(productCategory.ProductId))
                    {
                        productCategories[productCategory.ProductId].Add(productCategory);
                    }
                    else
                    {
                        productCategories[productCategory.ProductId] = new ProductCategoryCollection();
                        productCategories[productCategory.ProductId].Add(productCategory);
                    }
                }
            }
            return productCategories;
        }

        /// <summary>
        /// Same shape as GetProductCategoriesForProduct; only the procedure differs, and its name
        /// says it limits rows to enabled categories.
        /// </summary>
        public ProductCategoryCollection GetProductCategoriesWithEnabledCategoriesForProduct(int productId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminProduct_GetProductCategoryWithEnabledCategoriesByProductIdList");

            db.AddInParameter(dbCommand, "productId", DbType.Int32, productId);

            ProductCategoryCollection productCategories = new ProductCategoryCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    ProductCategory productCategory = new ProductCategory();
                    PopulateEntityFromReader(reader, productCategory);
                    productCategories.Add(productCategory);
                }
            }
            return productCategories;
        }

        /// <summary>
        /// Runs a scheduler procedure, passing the previous run time, that updates product
        /// content-modified state from product-category data; nothing is returned.
        /// </summary>
        public void UpdateProductContentModified(DateTime? taskLastRunDate)
        {
            Database db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductToCategory");
            // A null taskLastRunDate is sent as DBNull so the procedure receives SQL NULL; the
            // object cast lets both branches of the conditional share one type.
            db.AddInParameter(dbCommand, "taskLastRunDate", DbType.DateTime, taskLastRunDate.HasValue ? (object)taskLastRunDate.Value : DBNull.Value);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Reads at most one row: the first match, or null when there is none.
        /// </summary>
        public ProductCategory GetProductCategoryByProductIdAndCategoryId(int productId, int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminProductCategory_GetProductCategoryByProductIdAndCategoryId");
            db.AddInParameter(dbCommand, "productId", DbType.Int32, productId);
            db.AddInParameter(dbCommand, "categoryId", DbType.Int32, categoryId);

            ProductCategory entity = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                if (reader.Read())
                {
                    entity = new ProductCategory();
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }
    }
}

/*
 * Reads and writes product compression groups through named stored procedures, with one database
 * and command built per call. The overridden procedure names and the two Populate methods let the
 * shared base class handle the single-entity operations. PopulateEntityFromReader is also reused
 * by each list query below, so every result set read here must carry its group columns. The
 * per-product lookups return a dictionary of group details keyed by product id. The admin lookups
 * return flat collections, and the paged one also carries a total row count. The class carries a
 * CachingInterceptor attribute.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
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
    public sealed class ProductCompressionGroupDao : BaseDao<ProductCompressionGroup>, IProductCompressionGroupDao
    {
		#region Method Overrides
		protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProductCompressionGroup"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetProductCompressionGroupDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProductCompressionGroup"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProductCompressionGroup"; }
        }

        /// <summary>
        /// The base parameters are added first, then the group fields. Each name must match a
        /// parameter of both the insert and the update procedures, because the same method fills
        /// both commands.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductCompressionGroup entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "groupTitle", DbType.String, entity.GroupTitle);
            db.AddInParameter(command, "groupName", DbType.String, entity.GroupName);
            db.AddInParameter(command, "showInMatrix", DbType.Boolean, entity.ShowInMatrix);
            db.AddInParameter(command, "showProductCount", DbType.Boolean, entity.ShowProductCount);
            db.AddInParameter(command, "expandProducts", DbType.Boolean, entity.ExpandProducts);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "isDefault", DbType.Boolean, entity.IsDefault);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);

        }

        /// <summary>
        /// Every reader passed here must expose all eight columns read below, including readers
        /// from the product and category lookups, whose rows also carry product_id and
        /// product_count. A result set missing one of these columns fails at that column.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductCompressionGroup entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.GroupName = reader.GetString("group_name");
            entity.GroupTitle = reader.GetString("group_title");
            entity.ShowInMatrix = reader.GetBoolean("show_in_matrix");
            entity.ShowProductCount = reader.GetBoolean("show_product_count");
            entity.ExpandProducts = reader.GetBoolean("expand_products");
            entity.SiteId = reader.GetInt32("site_id");
            entity.IsDefault = reader.GetBoolean("is_default");
            entity.SortOrder = reader.GetInt32("sort_order");

        }
		#endregion
	    #region Public Methods	
        /// <summary>
        /// productIds is sent as one string and is left for the procedure to split. The four
        /// location flags go through unchanged as 64-bit values. Rows are grouped by product_id,
        /// and a row is kept only when its product_count is above zero. For example, the rows (5,
        /// 3, group A), (5, 0, group B) and (7, 2, group C) produce {5: [A with 3], 7: [C with 2]}.
        /// A product with no kept rows has no key at all, so callers must use ContainsKey or
        /// TryGetValue rather than the indexer.
        /// </summary>
        public Dictionary<int, ProductCompressionGroupInformationCollection> GetProductCompressionGroups(string productIds, GeoLocation location)
        {
            var database = DatabaseFactory.CreateDatabase();

            var sqlCommand = database.GetStoredProcCommand("publicProduct_GetProductCompressionGroupByProductIdsList");

            database.AddInParameter(sqlCommand, "productIds", DbType.String, productIds);
            database.AddInParameter(sqlCommand, "countryFlag1", DbType.Int64, location.CountryFlag1);
            database.AddInParameter(sqlCommand, "countryFlag2", DbType.Int64, location.CountryFlag2);
            database.AddInParameter(sqlCommand, "countryFlag3", DbType.Int64, location.CountryFlag3);
            database.AddInParameter(sqlCommand, "countryFlag4", DbType.Int64, location.CountryFlag4);

            var compressionGroupInformationDictionary = new Dictionary<int, ProductCompressionGroupInformationCollection>();
            using (var reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
            {
                while (reader.Read())
                {
                    var currentProductId = reader.GetInt32("product_id");

                    var productCount = reader.GetInt32("product_count");
                    // Groups with a zero or negative count are dropped here, before any entity is
                    // built. Because of this, a product whose rows all have a zero count never
                    // appears in the dictionary.
                    if (productCount > 0)
                    {
                        var compressionGroupInformation = new ProductCompressionGroupInformation();
                        compressionGroupInformation.ProductCount = productCount;

                        var compression = new ProductCompressionGroup();
                        PopulateEntityFromReader(reader, compression);

                        compressionGroupInformation.CompressionGroup = compression;

                        // The first kept row for a product creates its collection, and later rows
                        // append to it. The rows for one product therefore keep the order the
                        // procedure returns them in.
                        if (compressionGroupInformationDictionary.ContainsKey(currentProductId))
                        {
                            compressionGroupInformationDictionary[currentProductId].Add(compressionGroupInformation);
                        }
                        else
                        {
                            compressionGroupInformationDictionary.Add(currentProductId, new ProductCompressionGroupInformationCollection() { compressionGroupInformation });
                        }
                    }
                }
            }

            return compressionGroupInformationDictionary;
        }

        /// <summary>
        /// Works the same way as the product-id lookup, with a category id added to the procedure's
        /// parameters. The count filter and the grouping by product_id are identical, so a change
        /// to either belongs in both methods.
        /// </summary>
        public Dictionary<int, ProductCompressionGroupInformationCollection> GetProductCompressionGroupsForCategory(string productIds, int categoryId, GeoLocation location)
        {
            var database = DatabaseFactory.CreateDatabase();

            var sqlCommand = database.GetStoredProcCommand("publicProduct_GetProductCompressionGroupByProductIdsCategoryIdList");

            database.AddInParameter(sqlCommand, "productIds", DbType.String, productIds);
            database.AddInParameter(sqlCommand, "categoryId", DbType.Int32, categoryId);
            database.AddInParameter(sqlCommand, "countryFlag1", DbType.Int64, location.CountryFlag1);
            database.AddInParameter(sqlCommand, "countryFlag2", DbType.Int64, location.CountryFlag2);
            database.AddInParameter(sqlCommand, "countryFlag3", DbType.Int64, location.CountryFlag3);
            database.AddInParameter(sqlCommand, "countryFlag4", DbType.Int64, location.CountryFlag4);

            var compressionGroupInformationDictionary = new Dictionary<int, ProductCompressionGroupInformationCollection>();
            using (var reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
            {
                while (reader.Read())
                {
                    var currentProductId = reader.GetInt32("product_id");

                    var productCount = reader.GetInt32("product_count");
                    if (productCount > 0)
                    {
                        var compressionGroupInformation = new ProductCompressionGroupInformation();
                        compressionGroupInformation.ProductCount = productCount;

                        var compression = new ProductCompressionGroup();
                        PopulateEntityFromReader(reader, compression);

                        compressionGroupInformation.CompressionGroup = compression;

                        if (compressionGroupInformationDictionary.ContainsKey(currentProductId))
                        {
                            compressionGroupInformationDictionary[currentProductId].Add(compressionGroupInformation);
                        }
                        else
                        {
                            compressionGroupInformationDictionary.Add(currentProductId, new ProductCompressionGroupInformationCollection() { compressionGroupInformation });
                        }
                    }
                }
            }

            return compressionGroupInformationDictionary;
        }

        /// <summary>
        /// Returns one page of a site's groups. The page's bounds are left entirely to the
        /// procedure through pageSize and pageIndex. The total count across all pages comes back
        /// through the output parameter, not from the number of rows read.
        /// </summary>
        public ProductCompressionGroupCollection GetProductCompressionGroups(int siteId, int pageSize, int pageIndex)
        {
            var database = DatabaseFactory.CreateDatabase();
            var sqlCommand = database.GetStoredProcCommand("adminProduct_GetProductCompressionGroupBySiteIdPageList");
            database.AddInParameter(sqlCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(sqlCommand, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(sqlCommand, "pageIndex", DbType.Int32, pageIndex);
            // Four is the byte size of the Int32 output value.
            database.AddOutParameter(sqlCommand, "totalRowCount", DbType.Int32, 4);

            var productCollection = new ProductCompressionGroupCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
            {
                while (reader.Read())
                {
                    var entity = new ProductCompressionGroup();
                    PopulateEntityFromReader(reader, entity);
                    productCollection.Add(entity);
                }
            }

            // This is read only after the using block has closed the reader, because ADO.NET fills
            // output parameters once the reader is closed. Reading it inside the loop would not
            // return the total. The cast expects the procedure to set an integer; a DBNull value
            // would throw here.
            productCollection.TotalCount = (int)database.GetParameterValue(sqlCommand, "totalRowCount");

            return productCollection;
        }

        /// <summary>
        /// Returns a site's groups that the procedure matches against searchText. The number of
        /// rows is capped by limit inside the procedure. No total count is set on this collection.
        /// </summary>
        public ProductCompressionGroupCollection GetProductCompressionGroups(string searchText, int siteId, int limit)
        {
            var database = DatabaseFactory.CreateDatabase();
            var sqlCommand = database.GetStoredProcCommand("adminProduct_GetProductCompressionGroupBySiteIdSearchTextList");

            database.AddInParameter(sqlCommand, "searchText", DbType.String, searchText);
            database.AddInParameter(sqlCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(sqlCommand, "limit", DbType.Int32, limit);

            var productCollection = new ProductCompressionGroupCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
            {
                while (reader.Read())
                {
                    var entity = new ProductCompressionGroup();
                    PopulateEntityFromReader(reader, entity);
                    productCollection.Add(entity);
                }
            }

            return productCollection;
        }



        /// <summary>
        /// Returns all of a site's groups without paging. Every row becomes one entity.
        /// </summary>
        public ProductCompressionGroupCollection GetProductCompressionGroupsBySiteId(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var sqlCommand = database.GetStoredProcCommand("adminProduct_GetProductCompressionGroupsBySiteId");

            database.AddInParameter(sqlCommand, "siteId", DbType.Int32, siteId);

            var productCollection = new ProductCompressionGroupCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
            {
                while (reader.Read())
                {
                    var entity = new ProductCompressionGroup();
                    PopulateEntityFromReader(reader, entity);
                    productCollection.Add(entity);
                }
            }

            return productCollection;
        }

        /// <summary>
        /// Looks up the groups for a parent product within one site. Every row returned by the
        /// procedure becomes one entity, in the procedure's order.
        /// </summary>
        public ProductCompressionGroupCollection GetProductCompressionGroups(int parentProductId, int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var sqlCommand = database.GetStoredProcCommand("publicProduct_GetProductCompressionGroupByParentProductIdSiteIdList");

            database.AddInParameter(sqlCommand, "parentProductId", DbType.Int32, parentProductId);
            database.AddInParameter(sqlCommand, "siteId", DbType.Int32, siteId);

            var productCollection = new ProductCompressionGroupCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
            {
                while (reader.Read())
                {
                    var entity = new ProductCompressionGroup();
                    PopulateEntityFromReader(reader, entity);
                    productCollection.Add(entity);
                }
            }

            return productCollection;
        }

        /// <summary>
        /// Returns the groups linked to one product id. The procedure decides which groups count as
        /// linked.
        /// </summary>
        public ProductCompressionGroupCollection GetProductCompressionGroups(int _productID)
        {
            var database = DatabaseFactory.CreateDatabase();
            var sqlCommand = database.GetStoredProcCommand("adminProduct_GetProductCompressionGroupsByProductID");

            database.AddInParameter(sqlCommand, "productID", DbType.Int32, _productID);

            var productCollection = new ProductCompressionGroupCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
            {
                while (reader.Read())
                {
                    var entity = new ProductCompressionGroup();
                    PopulateEntityFromReader(reader, entity);
                    productCollection.Add(entity);
                }
            }

            return productCollection;
        }

        /// <summary>
        /// compressionGroupIds is sent as one string, like productIds above. The procedure decides
        /// how to split it and which ids match.
        /// </summary>
        public ProductCompressionGroupCollection GetProductCompressionGroups(string compressionGroupIds)
        {
            var database = DatabaseFactory.CreateDatabase();
            var sqlCommand = database.GetStoredProcCommand("adminProduct_GetCompressionGroupsByGroupIdList");

            database.AddInParameter(sqlCommand, "compressionGroupIds", DbType.String, compressionGroupIds);

            var productCollection = new ProductCompressionGroupCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
            {
                while (reader.Read())
                {
                    var entity = new ProductCompressionGroup();
                    PopulateEntityFromReader(reader, entity);
                    productCollection.Add(entity);
                }
            }

            return productCollection;

        }

        /// <summary>
        /// Runs the site-wide group delete as a single non-query and ignores the affected row
        /// count.
        /// </summary>
        public void DeleteCompressionGroupBySiteId(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var sqlCommand = database.GetStoredProcCommand("adminProduct_DeleteCompressionGroupBySiteIdList");

            database.AddInParameter(sqlCommand, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(sqlCommand);
        }

		/// <summary>
		/// Unlike the dictionary lookups, this method applies no count filter and does no grouping.
		/// Each row becomes one entry pairing a group with the product_id on that row. One product
		/// can therefore appear several times, once per group, and duplicate rows stay duplicated.
		/// An empty result gives an empty collection.
		/// </summary>
		public CompressionGroupInformationCollection GetCompressionGroupInformation(int categoryId, int productId, string childProductIds)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand sqlCommand = database.GetStoredProcCommand("publicProduct_GetProductCompressionGroupByChildProductIdsList");

			database.AddInParameter(sqlCommand, "categoryId", DbType.Int32, categoryId);
			database.AddInParameter(sqlCommand, "productId", DbType.Int32, productId);
			database.AddInParameter(sqlCommand, "childProductIds", DbType.String, childProductIds);

			var results = new CompressionGroupInformationCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(sqlCommand)))
			{
				while (reader.Read())
				{
					var information = new CompressionGroupInformation();

					var group = new ProductCompressionGroup();
					PopulateEntityFromReader(reader, group);

					information.CompressionGroup = group;
					// product_id is read separately after PopulateEntityFromReader. The group
					// entity has no field for it, but this procedure's rows carry it.
					information.ProductId = reader.GetInt32("product_id");

					results.Add(information);
				}
			}

			return results;
		}
		#endregion
    }
}

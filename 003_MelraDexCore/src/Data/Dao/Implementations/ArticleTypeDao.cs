namespace MelraDex.Core.Data.Dao.Implementations
{
    #region using directives
    using Caching;
    using Collections;
    using CompositeEntities;
    using Entities;
    using Interception;
    using Interfaces;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System;
    using System.Collections.Generic;
    using System.Data;
    #endregion
    
    /// <summary>
    /// ArticleType dao implementation.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class ArticleTypeDao : BaseDao<ArticleType>, IArticleTypeDao
    {
        #region property overrides

        /// <summary>
        /// Override for the DeleteStoredProcedureName property.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleType"; }
        }

        /// <summary>
        /// Override for the InsertStoredProcedureName property.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleType"; }
        }

        /// <summary>
        /// Override for the UpdateStoredProcedureName property.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleType"; }
        }

        /// <summary>
        /// Override for the SelectStoredProcedureName property.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetArticleTypeDetail"; }
        }
        #endregion

        #region method overrides

        /// <summary>
        /// Populates entity from a datareader.
        /// </summary>
        /// <param name="reader">Reader that includes field data.</param>
        /// <param name="entity">Entity to populate. Should never be null.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleType entity)
        {
            // The base call fills the shared entity fields first, and every read below assumes the
            // reader's current row comes from a procedure returning site_id, article_type and
            // content_based.
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetInt32("site_id");
            entity.ArticleTypeName = reader.GetString("article_type");
            entity.ContentBased = reader.GetBoolean("content_based");
        }

        /// <summary>
        /// Inserts database parameters to the command object using
        /// fields of the provided entity object.
        /// </summary>
        /// <param name="db">Database object that will be mapped to.</param>
        /// <param name="command">Command object to populate.</param>
        /// <param name="entity">Entity to use for populating. Should never 
        /// be null.</param>
        protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, 
            ArticleType entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // Parameter names must match the add and update procedures' parameter names, because
            // the block binds them by name.
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "articleTypeName", DbType.String, entity.ArticleTypeName);
            db.AddInParameter(command, "contentBased", DbType.Boolean, entity.ContentBased);
        }

        /// <summary>
        /// Gets all article types for the given site.
        /// </summary>
        /// <returns>List of article types for the given site.</returns>
        public ArticleTypeCollection GetArticleTypes(int siteId)
        {
            // The parameterless factory call uses the default database from configuration, so
            // every method here always targets that one connection.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "publicArticle_GetArticleTypeBySiteIdList");
            
            // setting in parameters
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            var types = new ArticleTypeCollection();
            
            // Disposing the wrapper closes the underlying reader, so the command's connection is
            // released even if populating an entity throws.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleType entity = new ArticleType();
                    PopulateEntityFromReader(reader, entity);
                    types.Add(entity);
                }
            }

            
            return types;
        }

        /// <summary>
        /// Gets the article type for the given page
        /// </summary>
        /// <param name="pageId"> Identifier of the page entity. </param>
        /// <returns> Article type object for the given page. </returns>
        public ArticleType GetArticleType(int pageId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand("adminArticle_GetArticleTypeByPageId");

            // setting in parameters
            database.AddInParameter(command, "pageId", DbType.Int32, pageId);
            
            // Stays null when the page has no article type, so callers must handle a null result.
            ArticleType type = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // Every row overwrites the previous one, so if the procedure returns several rows
                // the last one wins.
                while (reader.Read())
                {
                    type = new ArticleType();
                    PopulateEntityFromReader(reader, type);
                }
            }

         
            return type;
        }

        /// <summary>
        /// Deletes all article types in the given site. This should only be used in import process.
        /// </summary>
        /// <param name="siteId">Site id of the site to delete the article types for.</param>
        public void DeleteArticleType(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminArticle_DeleteArticleTypeBySiteIdList");
            
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // Deletes every article type of the site in one call, with no check that other records
            // still refer to them; it is meant for the import path.
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the dictionnary of article type for the given product
        /// </summary>
        /// <param name="productId">Identifier of the product entity.</param>
        /// <returns> Related ArticleType object for the given identifiers. </returns>
        public Dictionary<ArticleType, int> GetRelatedArticleTypes(int productId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "publicArticle_GetArticleTypeCounts");
            
            // setting in parameters
            database.AddInParameter(command, "productId", DbType.Int32, productId);
            
            // The dictionary is keyed by ArticleType instances created per row, so lookups only
            // find a key if ArticleType defines value equality or the caller holds the same
            // instance.
            var types = new Dictionary<ArticleType, int>();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    // The count is read before the shared fields, but order does not matter
                    // because columns are read by name from the same row.
                    int count = reader.GetInt32("article_count");
                    
                    ArticleType type = new ArticleType();
                    PopulateEntityFromReader(reader, type);
                    // Add throws if the same key is added twice, so the procedure is expected to
                    // return each article type once per product.
                    types.Add(type, count);
                }
            }
            return types;
        }

        /// <summary>
        /// Gets the article types for the given siteId.
        /// </summary>
        /// <param name="siteId"> Identifier of the site entity. </param>
        /// <param name="searchText">Search text that will be used as a starting point of type filter.</param>
        /// <param name="limit">Limit parameter to specify the count of the rows.</param>
        /// <returns> Articletype object for the given identifiers. </returns>
        public ArticleTypeCollection GetArticleTypes(int siteId, string searchText, int limit)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminArticle_GetArticleTypeBySiteIdLikeTypeNameList");
            
            // setting in parameters
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // The search text is passed unchanged, so a null value goes through as a database
            // null; how it is matched is up to the procedure.
            database.AddInParameter(command, "search", DbType.String, searchText);
            database.AddInParameter(command, "limit", DbType.Int32, limit);

            var types = new ArticleTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleType type = new ArticleType();
                    PopulateEntityFromReader(reader, type);
                    types.Add(type);
                }
            }

            return types;
        }

        /// <summary>
        /// Gets the article types for the given siteId with paging support.
        /// </summary>
        /// <param name="siteId">Identifier of the site entity.</param>
        /// <param name="pageIndex">Start page index for paging.</param>
        /// <param name="pageSize">Maximum count of the entities in a page.</param>
        /// <returns>Articletype object for the given identifiers.</returns>
        public ArticleTypeCollection GetArticleTypes(int siteId, int pageIndex, int pageSize)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand("adminArticle_GetArticleTypeBySiteIdPageList");
            
            // setting in parameters
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            
            // Output parameter of size 4 bytes, which holds an Int32 total row count across all
            // pages.
            database.AddOutParameter(command, "numberOfRows", DbType.Int32, 4);
            var types = new ArticleTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleType entity = new ArticleType();
                    PopulateEntityFromReader(reader, entity);
                    types.Add(entity);
                }
            }

            // The output value is only available after the reader is closed, which is why it is
            // read after the using block; a null total would make the cast throw.
            types.TotalCount = (int) database.GetParameterValue(command, "numberOfRows");
            return types;
        }

        /// <summary>
        /// Gets the count of articles of the given products grouped by article type ids.
        /// </summary>
        /// <param name="productIds">Product ids to get article count for.</param>
        /// <param name="articleTypeIds">Article type ids to filter resultset by.</param>
        /// <param name="geoLocation">GeoLocation object to get user's location.</param>
        /// <returns>Collection of <see cref="ProductArticleInformation"/> objects that includes article counts grouped
        /// by article type for the given products.</returns>
        public ProductArticleInformationCollection GetProductArticleCountForArticleTypes(string productIds, string articleTypeIds,
            GeoLocation geoLocation)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "publicArticle_GetArticleTypeCountsByProductIdsArticleTypeIds");

            // setting in parameters
            database.AddInParameter(command, "productIds", DbType.String, productIds);
            database.AddInParameter(command, "articleTypeIds", DbType.String, articleTypeIds);
            // All four country flag words are sent together, so geoLocation must not be null or
            // this line throws before the call runs.
            database.AddInParameter(command, "countryFlag1", DbType.Int64, geoLocation.CountryFlag1);
            database.AddInParameter(command, "countryFlag2", DbType.Int64, geoLocation.CountryFlag2);
            database.AddInParameter(command, "countryFlag3", DbType.Int64, geoLocation.CountryFlag3);
            database.AddInParameter(command, "countryFlag4", DbType.Int64, geoLocation.CountryFlag4);

            var list = new ProductArticleInformationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductArticleInformation info = new ProductArticleInformation();
                    // The product id comes from the associated_content_id column.
                    info.ProductId = reader.GetInt32("associated_content_id");
                    info.ArticleTypeId = reader.GetInt32("article_type_id");
                    info.ArticleTypeName = reader.GetString("article_type");
                    info.ArticleCount = reader.GetInt32("articles");

                    list.Add(info);
                }
            }

            return list;
        }

        /// <summary>
        /// Gets the article type information grouped by the given articles.
        /// </summary>
        /// <param name="articleIds">Articles to get article type info for.</param>
        /// <returns>List of article types.</returns>
        public ArticleTypeCollection GetArticleTypes(string articleIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminArticle_GetArticleTypeByArticleIdsList");
            
            // setting in parameters
            database.AddInParameter(command, "articleIds", DbType.String, articleIds);
            var types = new ArticleTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleType type = new ArticleType();
                    PopulateEntityFromReader(reader, type);
                    types.Add(type);
                }
            }

            return types;
        }

        /// <summary>
        /// Returns the article type key-value pair list of given article ids.
        /// </summary>
        /// <param name="articleIds">Article ids to return article types for.</param>
        /// <returns>Key-value collection of article types grouped by given article id's.</returns>
        public Dictionary<int, ArticleType> GetArticleTypesOfArticles(string articleIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminArticle_GetArticleTypeListByArticleIds");
            
            // setting in parameters
            database.AddInParameter(command, "articleIds", DbType.String, articleIds);
            // Keyed by article id; if an article appears on several rows, the indexer keeps the
            // last type instead of throwing.
            var types = new Dictionary<int, ArticleType>();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    int id = reader.GetInt32("article_id");
                    
                    ArticleType type = new ArticleType();
                    PopulateEntityFromReader(reader, type);
                    types[id] = type;
                }
            }

            return types;
        }

        /// <summary>
        /// Gets the article counts grouped by article type for the given product ids.
        /// </summary>
        /// <param name="productIds">Product ids to get article type counts for.</param>
        /// <returns>Dictionary collection key is the product id and the value is the list of article type and count
        /// collection.</returns>
        public Dictionary<int, ProductArticleInformationCollection> GetArticlesOfProducts(string productIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "publicArticle_GetArticleTypeCountsByProductIds");

            // setting in parameters
            database.AddInParameter(command, "productIds", DbType.String, productIds);

            var products = new Dictionary<int, ProductArticleInformationCollection>();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductArticleInformation productInfo = new ProductArticleInformation();
                    productInfo.ProductId = reader.GetInt32("associated_content_id");
                    productInfo.ArticleTypeId = reader.GetInt32("article_type_id");
                    productInfo.ArticleTypeName = reader.GetString("article_type");
                    productInfo.ArticleCount = reader.GetInt32("articles");

                    // Rows are grouped per product; the first row for a product creates its list,
                    // so the row order from the procedure is kept inside each group.
                    if (!products.ContainsKey(productInfo.ProductId))
                    {
                        products.Add(productInfo.ProductId, new ProductArticleInformationCollection());
                    }

                    products[productInfo.ProductId].Add(productInfo);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the article type information grouped by the given article type ids. This method is used in related
        /// product list.
        /// </summary>
        /// <param name="articleTypeIds">Article type ids to get article type info for.</param>
        /// <returns>List of article types.</returns>
        public ArticleTypeCollection GetArticleTypesByArticleTypeIds(string articleTypeIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminArticle_GetArticleTypeByArticleTypeIdsList");

            // setting in parameters
            database.AddInParameter(command, "articleTypeIds", DbType.String, articleTypeIds);
            var types = new ArticleTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ArticleType type = new ArticleType();
                    PopulateEntityFromReader(reader, type);
                    types.Add(type);
                }
            }

            return types;
        }
        #endregion
    }
}

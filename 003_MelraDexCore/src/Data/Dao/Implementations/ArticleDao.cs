using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.UI.Articles;
using MelraDex.Core.Interception;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dto.Sync.ArticleSync;

namespace MelraDex.Core.Data.Dao.Implementations
{

    /// <summary> 
    ///     Class that defines an ArticleDao object.
    /// </summary>
    /// <remarks>
    ///     <para>
    ///         Class that handles all database operations for Article objects.
    ///     </para>
    /// </remarks>
    [Interceptor(typeof (CachingInterceptor))]
    public sealed class ArticleDao : BaseDao<Entities.Article>, IArticleDao
    {
        /// <summary> 
        ///     Method that returns a collection containing all entities, <b>Article</b> objects.
        /// </summary>
        /// <param name="siteId">
        ///     The site id that is being requested.
        /// </param>
        /// <returns>
        ///     A valid <c>ArticleCollection</c> that contains 0 to many <c>Article</c> objects.
        /// </returns>
        /// <remarks>
        ///     <para>
        ///         Method that returns a collection containing all entities, <b>Article</b> objects.
        ///     </para>
        /// </remarks>
        public ArticleCollection GetArticles(int siteId, bool isArticleTemplate)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("publicArticle_GetArticleBySiteIdList");

            // populate input parameters
            database.AddInParameter(dbCommand,
              "siteId",
              DbType.Int32, siteId);

            // populate input parameters
            database.AddInParameter(dbCommand,
              "isArticleTemplate",
              DbType.Boolean, isArticleTemplate);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }

        /// <summary> 
        ///     Method that returns a collection containing all entities, <b>Article</b> objects.
        /// </summary>
        /// <param name="siteId">
        ///     The site id that is being requested.
        /// </param>
        /// <param name="articleTypeId">
        ///  The article type id that is being requested.
        /// </param>
        /// <param name="isArticleTemplate">
        ///  Flag indicating whether template articles are requested.
        /// </param>
        /// <returns>
        ///     A valid <c>ArticleCollection</c> that contains 0 to many <c>Article</c> objects.
        /// </returns>
        /// <remarks>
        ///     <para>
        ///         Method that returns a collection containing all entities, <b>Article</b> objects.
        ///     </para>
        /// </remarks>
        public ArticleCollection GetArticles(int siteId, int articleTypeId, bool isArticleTemplate)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("publicArticle_GetArticleBySiteIdTypeIdList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "articleTypeId", DbType.Int32, articleTypeId);
            database.AddInParameter(dbCommand,"isArticleTemplate",DbType.Boolean, isArticleTemplate);
            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                     new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();
                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }

        /// <summary>
        ///     Method that returns a collection containing all entities, <b>Article</b> objects.
        /// </summary>
        /// <param name="siteId">
        ///     The site id that is being requested.
        /// </param>
        /// <param name="sortBy">
        ///     The <c>sortBy</c> property order in the ORDER BY structure of the T-SQL query.
        ///     e.g. "article_id DESC".
        /// </param>
        /// <param name="startIndex">
        ///     The starting offset where the first row should return from.
        /// </param>
        /// <param name="endIndex">
        ///     The ending offset where the last rows should return from.
        /// </param>
        /// <returns>
        ///     A valid <c>ArticleCollection</c> that contains 0 to many <c>Article</c> objects.
        /// </returns>
        /// <remarks>
        ///     <para>
        ///         Method that returns a collection containing all entities, <b>Article</b> objects.
        ///     </para>
        /// </remarks>
        public ArticleCollection GetArticles(int siteId, string sortBy, int? startIndex,
                                             int? endIndex, bool isArticleTemplate, int featuredLevel, string articleTypeIds)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
                database.GetStoredProcCommand("publicArticle_GetArticleBySiteIdPageList");

            // populate input parameters
            database.AddInParameter(dbCommand, "isArticleTemplate", DbType.Boolean, isArticleTemplate);
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            // sortBy is passed as text for the procedure to use in ordering, for example
            // "article_id DESC".
            database.AddInParameter(dbCommand, "sortBy", DbType.String, sortBy);
            database.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            database.AddInParameter(dbCommand, "articleTypes", DbType.String, articleTypeIds);
            database.AddInParameter(dbCommand, "featuredLevel", DbType.Int32, featuredLevel);
            // The row count is an output parameter and can be read only after the reader below is
            // disposed.
            database.AddOutParameter(dbCommand, "numberOfRows", DbType.Int32, 4);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection

                    articles.Add(article);
                }
            }

            // set the number of rows returned from this stored procedure
            articles.TotalCount = (int)database.GetParameterValue(dbCommand, "numberOfRows");

            return articles;
        }

        /// <summary>
        /// The row bounds are passed as given; unlike the other paged overloads, this one has no
        /// total count output.
        /// </summary>
        public ArticleCollection GetArticles(int siteId, int articleTypeId, int startRowIndex, int endRowIndex)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
                database.GetStoredProcCommand("publicArticle_GetArticleBySiteIdTypeIdPageList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "articleTypeId", DbType.Int32, articleTypeId);
            database.AddInParameter(dbCommand, "startRowIndex", DbType.Int32, startRowIndex);
            database.AddInParameter(dbCommand, "endRowIndex", DbType.Int32, endRowIndex);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            return articles;
        }

        /// <summary> 
        ///     Method that returns the <c>Article</c> objects associated with the given content items.
        /// </summary>
        /// <param name="contentType">
        ///     The type of the content items.
        /// </param>
        /// <param name="contentIds">
        ///     The ids of the content items.
        /// </param>
        /// <param name="featuredLevels">
        ///     The featured levels of the articles.
        /// </param>
        /// <param name="articleTypes">
        ///     The article types of the articles.
        /// </param>
        /// <param name="isArticleTemplate">
        ///     Flag indicating whether template articles are requested.
        /// </param>
        /// <returns>
        ///     An <c>ArticleCollection</c> containing 0 to many <c>Article</c> objects.
        /// </returns>
        public ArticleCollection GetContentArticlesByContentIdsFeaturedLevelsArticleTypes(
            ContentType contentType, string contentIds, int featuredLevels, string articleTypes, bool isArticleTemplate)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("publicArticle_GetContentArticlesByContentIdsFeaturedLevelsArticleTypes");

            // populate input parameters
            database.AddInParameter(dbCommand,
                                    "isArticleTemplate",
                                    DbType.Boolean, isArticleTemplate);
            database.AddInParameter(dbCommand, "contentType",
                                    DbType.Int32, (int)contentType);
            database.AddInParameter(dbCommand, "contentIds",
                                    DbType.String, contentIds);
            database.AddInParameter(dbCommand, "articleTypes",
                                    DbType.String, articleTypes);
            database.AddInParameter(dbCommand, "featuredLevels",
                                    DbType.Int32, featuredLevels);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }

        /// <summary> 
        ///     Method that returns a collection containing all entities, <b>Article</b> objects.
        /// </summary>
        /// <param name="authorIds">
        ///     The author ids that are being requested.
        /// </param>
        /// <returns>
        ///     A valid <c>ArticleCollection</c> that contains 0 to many <c>Article</c> objects.
        /// </returns>
        public ArticleCollection GetArticleByAuthorId(string authorIds, bool isArticleTemplate)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("publicArtical_GetArticleByAuthorId");

            // populate input parameters
            database.AddInParameter(dbCommand,
              "isArticleTemplate",
              DbType.Boolean, isArticleTemplate);

            // populate input parameters
            database.AddInParameter(dbCommand,
              "authorIds",
              DbType.String, authorIds);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                   new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }

        /// <summary> 
        ///     Method that returns a collection of all entities, <b>Article</b> objects.
        /// </summary>
        /// <param name="siteId">
        ///     The site id that is being requested.
        /// </param>
        /// <returns>
        ///     A valid <c>ArticleCollection</c> that contains 0 to many <c>Article</c> objects.
        /// </returns>
        /// <remarks>
        ///     <para>
        ///         Method that returns a collection containing all entities, <b>Article</b> objects.
        ///     </para>
        /// </remarks>
        public ArticleCollection GetArticles(int siteId, int? articleTypeId, bool isArticleTemplate, string title,
            DateTime? startDate, DateTime? endDate, int? featuredLevel, int? authorId, int pageStart, int pageEnd,
            bool? enabled, bool? publishedOnly, string sortBy, string sortOrder, bool deleted)
        {
            // The admin list query is built as SQL text from the filters, then run through the
            // generic executor procedure, which returns the rows together with a total count.
            ArticleListQueryBuilder queryBuilder = new ArticleListQueryBuilder();
            string adminArticleListQuery = queryBuilder.GetAdminArticleListQuery(siteId, articleTypeId,
                isArticleTemplate, title, startDate, endDate, featuredLevel, authorId, pageStart, pageEnd, enabled,
                publishedOnly, sortBy, sortOrder, deleted);
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");

            database.AddInParameter(dbCommand, "query", DbType.String, adminArticleListQuery);
            database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            // The total count is read after the reader's using block ends, because output
            // parameters hold their values only once the reader is closed.
            articles.TotalCount = (int)database.GetParameterValue(dbCommand, "totalCount");

            return articles;
        }

        /// <summary>
        /// This method returns the collection of articles based on the given inputs.
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <param name="value">The value corresponding to the article name to be searched</param>
        /// <param name="selectLimit">The number of rows to be returned upon execution</param>
        /// <param name="isTemplateArticle">Flag indicating whether the article is template article</param>
        /// <returns> A Valid collection of Articles</returns>
        public ArticleCollection GetArticlesBySiteIdLikeArticleName(int siteId, string value, bool? isEnabled, int selectLimit
            , bool? isTemplateArticle, int? articleTypeId, bool? publishedOnly, int? vendorId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminArticle_GetArticlesBySiteIdLikeArticleName");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "value", DbType.String, value);
            database.AddInParameter(dbCommand, "isEnabled", DbType.Boolean, isEnabled);
            database.AddInParameter(dbCommand, "selectLimit", DbType.Int32, selectLimit);
            database.AddInParameter(dbCommand, "isTemplate", DbType.Boolean, isTemplateArticle);
            database.AddInParameter(dbCommand, "articleTypeId", DbType.Int32, articleTypeId);
            database.AddInParameter(dbCommand, "publishedOnly", DbType.Boolean, publishedOnly);
            database.AddInParameter(dbCommand, "vendorId", DbType.Int32, vendorId);
            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }

        /// <summary>
        /// This method returns the default article template of the given type.
        /// </summary>
        /// <param name="articleTypeId">Article Type Id</param>
        /// <returns>The template article</returns>
        public Entities.Article GetArticleTemplate(int articleTypeId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_GetArticleTemplateByTypeId");

            // populate input parameters
            database.AddInParameter(dbCommand,
              "articleTypeId",
              DbType.Int32, articleTypeId);

            // initialize the template article
            Entities.Article templateArticle = null;

            // execute the stored procedure and obtain a result data reader
            using (NullableDataReader reader =
              new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                // read data from the reader
                while (reader.Read())
                {
                    // Each row creates a new entity, so no fields are left over from an earlier
                    // row.
                    templateArticle = new Entities.Article();
                    PopulateEntityFromReader(reader, templateArticle);
                }
            }

            return templateArticle;
        }

        public ArticleCollection GetModifiedArticles(int siteId, int batchSize, bool isTemplate)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand(
              "adminArticle_GetModifiedArticlesBySiteIdBatchSize");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);
            database.AddInParameter(dbCommand, "isTemplate", DbType.Boolean, isTemplate);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }

        public ArticleCollection GetArticlesWithModifiedSections(int siteId, int batchSize, bool isTemplate)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand(
              "adminArticle_GetModifiedArticlesBySiteIdBatchSizeModifiedArticleSection");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);
            database.AddInParameter(dbCommand, "isTemplate", DbType.Boolean, isTemplate);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }

        /// <summary>
        /// Batch paging starts at startRowIndex and returns up to batchSize rows; contentBased is
        /// passed straight through as a filter.
        /// </summary>
        public ArticleCollection GetArticles(int siteId, int batchSize, int startRowIndex,
            bool isArticleTemplate, bool contentBased)
        {
            // get the database object
            var database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            var dbCommand = database.GetStoredProcCommand("publicArticle_GetArticleBySiteIdBatchSizeList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);
            database.AddInParameter(dbCommand, "startRowIndex", DbType.Int32, startRowIndex);
            database.AddInParameter(dbCommand,
              "isArticleTemplate",
              DbType.Boolean, isArticleTemplate);
            database.AddInParameter(dbCommand, "contentBased",
              DbType.Boolean, contentBased);

            // build an Article collection
            var articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    var article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }



        /// <summary>
        /// Method to remove all articles and its associated objects for a given site.
        /// </summary>
        /// <param name="siteId">The Site Id.</param>
        public void DeleteArticle(int siteId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();


            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
                database.GetStoredProcCommand("adminArticle_DeleteArticleBySiteIdList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId",
                                    DbType.Int32, siteId);

            // execute the stored procedure
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary> 
        ///     Method that returns a collection containing all entities, <b>Article</b> objects.
        /// </summary>
        /// <param name="articleTypeId">
        ///  The article type id that is being requested.
        /// </param>
        /// <param name="contentTypeId">
        ///  The content type id of the associated content.
        /// </param>
        /// <param name="contentId">
        ///  The id of the associated content.
        /// </param>
        /// <returns>
        ///     A valid <c>ArticleCollection</c> that contains 0 to many <c>Article</c> objects.
        /// </returns>
        /// <remarks>
        ///     <para>
        ///         Method that returns a collection containing all entities, <b>Article</b> objects.
        ///     </para>
        /// </remarks>
        public ArticleCollection GetArticles(int articleTypeId, int contentTypeId, int contentId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("publicArticle_GetArticlesByContentTypeContentIdAndArticleTypeIdList");

            // populate input parameters
            database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, contentTypeId);
            database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);
            database.AddInParameter(dbCommand, "articleTypeId", DbType.Int32, articleTypeId);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                     new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();
                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }

        /// <summary>
        /// This method gets the filtered articles for the given siteId, search string and the number of rows.
        /// </summary>
        /// <param name="siteId">The site id</param>
        /// <param name="search">The string to be searched</param>
        /// <param name="numberOfItems">The number of items</param>
        public ArticleCollection GetFilteredArticles(int siteId, string search, int numberOfItems)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
                database.GetStoredProcCommand("adminPlatform_GetArticleBySiteIdSearchList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "search", DbType.String, search);
            database.AddInParameter(dbCommand, "numberOfItems", DbType.Int32, numberOfItems);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            return articles;
        }

        /// <summary>
        /// This method returns a collection of ListArticles for the given query parameter
        /// </summary>
        /// <param name="parameter">The parameter that will be used to build the article list query</param>
        /// <returns>collection of article objects</returns>
        public ListArticleInformationCollection GetArticleCollection(ArticleListQueryParameter parameter)
        {
            ListArticleInformationCollection retArticles = new ListArticleInformationCollection();

            // The query runs only when at least one filter list has entries, or when the module is
            // not hidden when empty, or when auto filtering is off; otherwise an empty collection
            // comes back with its default TotalCount and the database is never touched.
            if ((parameter.CategoryIdList != null && parameter.CategoryIdList.Count > 0) ||
                (parameter.ProductIdList != null && parameter.ProductIdList.Count > 0) ||
                (parameter.VendorIdList != null && parameter.VendorIdList.Count > 0) ||
                (parameter.ArticleIdList != null && parameter.ArticleIdList.Count > 0) ||
                (parameter.SearchOptionIdList != null && parameter.SearchOptionIdList.Count > 0) ||
                parameter.CustomFilterParameterId.Count > 0 ||
                !parameter.HideModuleWhenEmpty || !parameter.AutoFilteringEnabled)
            {
                ArticleListQueryBuilder queryBuilder = new ArticleListQueryBuilder();
                // The builder produces the full SQL text, which is sent as the query parameter of
                // the generic executor procedure rather than run as a procedure of its own.
                string articleListQuery = queryBuilder.GetQuery(parameter);
                // get the database object
                Database database = DatabaseFactory.CreateDatabase();

                // get a db command wrapper for the stored procedure
                DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");

                database.AddInParameter(dbCommand, "query", DbType.String, articleListQuery);
                database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

                // build an Article collection
                using (NullableDataReader reader =
                    new NullableDataReader(database.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        // create a new entity
                        Entities.Article article = new Entities.Article();
                        ListArticleInformation articleInfo = new ListArticleInformation();

                        PopulateEntityFromReader(reader, article);

                        articleInfo.Article = article;
                        // Each row must also carry a groupBy column besides the article columns,
                        // which the generated query has to select.
                        articleInfo.GroupName = reader.GetString("groupBy");

                        // add the article entity to the collection
                        retArticles.Add(articleInfo);
                    }
                }

                // The output parameter is read only after the reader has been disposed, because
                // output values are filled in only once the result set is closed.
                retArticles.TotalCount = (int)database.GetParameterValue(dbCommand, "totalCount");
            }

            // Returns an empty collection without touching the database when the guard fails.
            return retArticles;
        }

        /// <summary>
        /// This method returns a collection of ListArticles for the given query parameter
        /// </summary>
        /// <param name="parameter">The parameter that will be used to build the article list query</param>
        /// <returns>collection of article objects</returns>
        public ListArticleInformationCollection GetRandomizedArticleCollection(ArticleListQueryParameter parameter)
        {
            ListArticleInformationCollection retArticles = new ListArticleInformationCollection();

            // This is the same guard as GetArticleCollection but without the SearchOptionIdList
            // check, so a parameter whose only filter is search options runs the query only if the
            // module is not hidden when empty or auto filtering is off.
            if ((parameter.CategoryIdList != null && parameter.CategoryIdList.Count > 0) ||
                (parameter.ProductIdList != null && parameter.ProductIdList.Count > 0) ||
                (parameter.VendorIdList != null && parameter.VendorIdList.Count > 0) ||
                (parameter.ArticleIdList != null && parameter.ArticleIdList.Count > 0) ||
                parameter.CustomFilterParameterId.Count > 0 ||
                !parameter.HideModuleWhenEmpty || !parameter.AutoFilteringEnabled)
            {
                ArticleListQueryBuilder queryBuilder = new ArticleListQueryBuilder();
                // Both list methods use the same GetQuery call, so any random ordering has to come
                // from the parameter itself.
                string articleListQuery = queryBuilder.GetQuery(parameter);

                // get the database object
                Database database = DatabaseFactory.CreateDatabase();

                // get a db command wrapper for the stored procedure
                DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");

                database.AddInParameter(dbCommand, "query", DbType.String, articleListQuery);
                database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

                // build an Article collection
                using (NullableDataReader reader =
                    new NullableDataReader(database.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        // create a new entity
                        Entities.Article article = new Entities.Article();
                        ListArticleInformation articleInfo = new ListArticleInformation();

                        PopulateEntityFromReader(reader, article);

                        articleInfo.Article = article;
                        articleInfo.GroupName = reader.GetString("groupBy");

                        // add the article entity to the collection
                        retArticles.Add(articleInfo);
                    }
                }

                // As in GetArticleCollection, the total count is read after the reader is closed.
                retArticles.TotalCount = (int)database.GetParameterValue(dbCommand, "totalCount");
            }

            // Returns an empty collection without touching the database when the guard fails.
            return retArticles;
        }

        public ArticleCollection GetUnindexedArticles(int siteId, int batchSize)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminPlatform_GetUnindexedArticlesBySiteId");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            return articles;
        }

        public ArticleCollection GetUnindexedArticlesWithPaging(int siteId, int startIndex, int endIndex)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminPlatform_GetUnindexedArticlesBySiteIdWithPagingList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            return articles;
        }

        public ArticleCollection GetUnindexedCrossPostedArticlesWithPaging(int siteId, int startIndex, int endIndex)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminPlatform_GetUnindexedCrossPostedArticlesBySiteIdWithPagingList");

            // populate input parameters
            database.AddInParameter(dbCommand, "targetSiteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            return articles;
        }

        public ArticleCollection GetRecentlyModifiedIndexedArticles(int siteId, int batchSize)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminArticle_GetRecentlyModifiedIndexedArticles");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            return articles;
        }

        /// <summary>
        /// This method returns a collection of articles by the vendor id and article type
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="siteId">Site Id</param>
        /// <param name="articleTypeId">Article Type Id</param>
        /// <returns>A collection of articles that belong to
        /// the given vendor id and given article type and the given site.</returns>
        public ArticleCollection GetArticlesByVendorIdArticleType(int vendorId, int siteId,
                                                                   int articleTypeId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminArticle_GetArticlesByVendorIdArticleTypeIdList");

            // populate input parameters
            database.AddInParameter(dbCommand, "vendorId",
              DbType.Int32, vendorId);
            database.AddInParameter(dbCommand, "siteId",
              DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "articleTypeId",
              DbType.Int32, articleTypeId);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();

            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }

        /// <summary>
        /// This method gets all the articles of a given site which is cross-posted to another site's content
        /// </summary>
        /// <param name="siteId">The site id</param>
        /// <param name="targetSiteId">The target site id</param>
        /// <param name="startIndex">The start index (for paging)</param>
        /// <param name="endIndex">The end index (for paging)</param>
        /// <returns>An article collection of all articles cross-posted by the given site to the target site</returns>
        public ArticleCollection GetCrossSiteArticles(int siteId, int targetSiteId, int startIndex, int endIndex)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminArticle_GetArticleBySiteIdTargetSiteIdPagedList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "targetSiteId", DbType.Int32, targetSiteId);
            database.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            // The row count is read after the reader is closed.
            database.AddOutParameter(dbCommand, "rowCount", DbType.Int32, 4);

            // build an Article collection
            var articles = new ArticleCollection();

            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    var article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            // Get row count
            articles.TotalCount = (int)database.GetParameterValue(dbCommand, "rowCount");

            return articles;
        }

        public ArticleCollection GetVendorAssociatedArticles(int siteId, int startIndex, int endIndex, int vendorId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminArticle_GetArticleByVendorIdSiteIdPagedList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            database.AddInParameter(dbCommand, "vendorId", DbType.Int32, vendorId);
            // The rowCount output is declared with size 20, and the result is still cast to int.
            database.AddOutParameter(dbCommand, "rowCount", DbType.Int32, 20);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();

            using (NullableDataReader reader =
                 new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            // Get row count
            articles.TotalCount = (int)database.GetParameterValue(dbCommand, "rowCount");

            return articles;
        }

        /// <summary>
        /// This method gets all the articles of a given site which is cross-posted to another site's content
        /// </summary>
        /// <param name="siteId">The site id</param>
        /// <param name="targetSiteId">The target site id</param>
        /// <param name="searchText">The search text</param>
        /// <param name="numberOfArticles">The maximum number of articles to return</param>
        /// <returns>An article collection of all articles cross-posted by the given site to the target site</returns>
        public ArticleCollection GetCrossSiteArticles(int siteId, int targetSiteId, string searchText, int numberOfArticles)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_GetArticleBySiteIdTargetSiteIdTitleList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "targetSiteId", DbType.Int32, targetSiteId);
            database.AddInParameter(dbCommand, "searchText", DbType.String, searchText);
            database.AddInParameter(dbCommand, "numberOfArticles", DbType.Int32, numberOfArticles);

            // build an Article collection
            var articles = new ArticleCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    var article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            return articles;
        }

        /// <summary>
        /// Returns null when the procedure yields no row; only the first row is mapped, and any
        /// later rows are ignored.
        /// </summary>
        public Entities.Article GetArticleLocalized(int articleId, GeoLocation geoLocation)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("publicArticle_GetArticleLocalized");

            // populate input parameters
            database.AddInParameter(dbCommand,
              "articleId",
              DbType.Int32, articleId);
            // The location's four country flags are passed as 64-bit values, and a null
            // geoLocation throws here before any call is made.
            database.AddInParameter(dbCommand, "countryFlag1",
              DbType.Int64, geoLocation.CountryFlag1);
            database.AddInParameter(dbCommand, "countryFlag2",
              DbType.Int64, geoLocation.CountryFlag2);
            database.AddInParameter(dbCommand, "countryFlag3",
              DbType.Int64, geoLocation.CountryFlag3);
            database.AddInParameter(dbCommand, "countryFlag4",
              DbType.Int64, geoLocation.CountryFlag4);

            // initialize the article
            Entities.Article article = null;

            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand))
                )
            {
                if (reader.Read())
                {
                    article = new Entities.Article();
                    PopulateEntityFromReader(reader, article);
                }
            }
            return article;
        }

        /// <summary>
        /// contentId is sent under the name articleId; the min and max random bounds are passed
        /// through as given, in max-then-min order.
        /// </summary>
        public ArticleCollection GetRandomizedRealtedArticleCollection(int contentId, ContentType contentType,
            ContentType associatedContentType, int maxRandomNumber, int minRandomNumber, int siteId,
            int associatedSiteId, int numberOfArticles)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand(
              "publicArticles_GetRandomizedArticlesForArticle");

            // populate input parameters
            database.AddInParameter(dbCommand, "articleId", DbType.Int32, contentId);
            database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(dbCommand, "associatedContentTypeId", DbType.Int32, (int)associatedContentType);
            database.AddInParameter(dbCommand, "maxRandom", DbType.Int32, maxRandomNumber);
            database.AddInParameter(dbCommand, "minRandom", DbType.Int32, minRandomNumber);
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "associatedSiteId", DbType.Int32, associatedSiteId);
            database.AddInParameter(dbCommand, "numberOfArticles", DbType.Int32, numberOfArticles);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();

            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }

        /// <summary>
        /// This method returns the indexed articles whose associated vendor was modified
        /// </summary>
        /// <param name="siteId">The site id</param>
        /// <param name="batchSize">The batch size</param>
        /// <returns>ArticleCollection of all vendor associated articles that were already indexed for the given site</returns>
        public ArticleCollection GetIndexedArticlesWithModifiedVendor(int siteId, int batchSize)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand(
              "publicArticles_GetIndexedArticlesWithModifiedVendorList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }
            return articles;

        }


        public ArticleCollection GetArticlesToIndexInSearchProvider(int siteId, int batchSize)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("publicArticles_GetArticlesToIndexInSearchProviderList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);
            // The totalCount output is declared with size 0 here and in the cross-posted variant.
            database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 0);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();
                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            // The total count is read after the reader is closed, so its value is available.
            articles.TotalCount = (int)database.GetParameterValue(dbCommand, "totalCount");

            return articles;

        }

        public ArticleCollection GetCrossPostedArticlesToIndexInSearchProvider(int siteId, int batchSize, DateTime startTime)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminPlatform_GetCrossPostedArticlesToIndexBySiteId");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);
            // startTime is sent under the name lastIndexedTime.
            database.AddInParameter(dbCommand, "lastIndexedTime", DbType.DateTime, startTime);
            database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 0);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();
                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            // The total count is read after the reader is closed.
            articles.TotalCount = (int)database.GetParameterValue(dbCommand, "totalCount");

            return articles;
        }

        /// <summary>
        /// Runs the update and returns the totalCount output; the cast throws if the procedure
        /// leaves the output as DBNull.
        /// </summary>
        public int UpdateSearchContentModifiedArticlesByVendor(int vendorId, int batchSize)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminArticle_UpdateSearchContentModifiedArticlesByVendor");

            // populate input parameters
            database.AddInParameter(dbCommand, "vendorId", DbType.Int32, vendorId);
            database.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);
            database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

            // execute the stored procedure
            database.ExecuteNonQuery(dbCommand);

            return (int)database.GetParameterValue(dbCommand, "totalCount");
        }
        /// <summary>
        /// This mirrors the vendor variant but is keyed by product id.
        /// </summary>
        public int UpdateSearchContentModifiedArticlesByProduct(int productId, int batchSize)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminArticle_UpdateSearchContentModifiedArticlesByProduct");

            // populate input parameters
            database.AddInParameter(dbCommand, "productId", DbType.Int32, productId);
            database.AddInParameter(dbCommand, "batchSize", DbType.Int32, batchSize);
            database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

            // execute the stored procedure
            database.ExecuteNonQuery(dbCommand);

            return (int)database.GetParameterValue(dbCommand, "totalCount");
        }

        public void SaveArticleAfterIndexingSearchData(int articleId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
              database.GetStoredProcCommand("adminArticle_SaveArticleAfterIndexingSearchData");

            // populate input parameters
            database.AddInParameter(dbCommand, "articleId", DbType.Int32, articleId);

            // execute the stored procedure
            database.ExecuteNonQuery(dbCommand);
        }


        /// <summary>
        /// As with GetArticleLocalized, the location must be non-null, because its four flags are
        /// read directly.
        /// </summary>
        public ArticleCollection SearchArticleContent(string siteIds, string searchText
            , int databaseResults, GeoLocation location, string articleTypeIds)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("publicArticles_SearchArticleContentList");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteIds", DbType.String, siteIds);
            database.AddInParameter(dbCommand, "searchText", DbType.String, searchText);
            database.AddInParameter(dbCommand, "databaseResults", DbType.Int32, databaseResults);
            database.AddInParameter(dbCommand, "articleTypeIds", DbType.String, articleTypeIds);
            database.AddInParameter(dbCommand, "countryFlag1",
              DbType.Int64, location.CountryFlag1);
            database.AddInParameter(dbCommand, "countryFlag2",
              DbType.Int64, location.CountryFlag2);
            database.AddInParameter(dbCommand, "countryFlag3",
              DbType.Int64, location.CountryFlag3);
            database.AddInParameter(dbCommand, "countryFlag4",
              DbType.Int64, location.CountryFlag4);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            return articles;
        }

        /// <summary>
        /// Returns the review ids as one comma-separated string, such as "12,15,40"; it returns an
        /// empty string when the parameter is null or no rows come back.
        /// </summary>
        public string GetReviewIdList(ReviewListQueryParameter parameter)
        {
            var reviewIdsList = string.Empty;

            if (parameter != null)
            {
                var reviewListQueryBuilder = new ReviewListQueryBuilder(parameter);
  
                // get the database object
                Database database = DatabaseFactory.CreateDatabase();

                DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");

                database.AddInParameter(dbCommand, "query", DbType.String, reviewListQueryBuilder.BuildPagedReviewListQuery());
                database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

                using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        // The first id is written without a leading comma, so the result never
                        // starts with one.
                        if (string.IsNullOrEmpty(reviewIdsList))
                            reviewIdsList = reader.GetInt32("id").ToString(CultureInfo.InvariantCulture);
                        else
                            reviewIdsList = reviewIdsList + "," + reader.GetInt32("id").ToString(CultureInfo.InvariantCulture);
                    }
                }
            }

            // Returns an empty string when the parameter is null or no rows are read.
            return reviewIdsList;
        }

        /// <summary>
        /// As with GetArticlesByArticleIds, the id list travels as a single string.
        /// </summary>
        public ArticleCollection GetArticlesByArticleIdList(string articleIdList)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("publicArticle_GetArticleByArticleIdList");

            database.AddInParameter(dbCommand, "articleIdList", DbType.String, articleIdList);

            // build an ArticleCollection collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the list articles entity to the collection
                    articles.Add(article);
                }
            }

            return articles;
        }

        /// <summary>
        /// Returns 0 without touching the database when the parameter is null.
        /// </summary>
        public int GetReviewListCount(ReviewListQueryParameter parameter)
        {
            var reviewCount = 0;

            if (parameter != null)
            {
                var reviewListQueryBuilder = new ReviewListQueryBuilder(parameter);

                // get the database object
                Database database = DatabaseFactory.CreateDatabase();

                DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");

                database.AddInParameter(dbCommand, "query", DbType.String, reviewListQueryBuilder.BuildPagedReviewCountQuery());
                database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

                // The reader is opened only so the command runs; the total count is read after the
                // reader is closed, because the output parameter is only filled then.
                using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
                {
                }
                reviewCount = (int)database.GetParameterValue(dbCommand, "totalCount");
            }

            // Returns 0 when the parameter is null.
            return reviewCount;
        }
        public ArticleCollection GetArticlesByArticleTemplateId(int articleTemplateId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_GetArticlesByArticleTemplateId");

            database.AddInParameter(dbCommand, "articleTemplateId", DbType.Int32, articleTemplateId);

            // build an ArticleCollection collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the articles entity to the collection
                    articles.Add(article);
                }
            }

            return articles;
        }

        /// <summary>
        /// The search option ids are sent as one string, and showUnpublished widens the result to
        /// include unpublished articles.
        /// </summary>
        public ArticleCollection GetArticlesByArticleTemplateAndSearchOptions(int articleTemplateId, string searchOptionIds,
            bool showUnpublishedArticles, int categoryId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_GetArticlesByArticleTemplateIdAndSearchOptionIds");

            database.AddInParameter(dbCommand, "articleTemplateId", DbType.Int32, articleTemplateId);
            database.AddInParameter(dbCommand, "searchOptionIds", DbType.String, searchOptionIds);
            database.AddInParameter(dbCommand, "showUnpublished", DbType.Boolean, showUnpublishedArticles);
            database.AddInParameter(dbCommand, "categoryId", DbType.Int32, categoryId);
            // build an ArticleCollection collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the articles entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }


        /// <summary>
        /// This overloaded method returns a collection of articles for the given site id,
        /// article types, title and start and end dates along with paging.  This method also returns
        /// the total count article count for the given criteria.
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <param name="articleTypeIds">Article type Ids</param>
        /// <param name="title">Article title</param>
        /// <param name="startDate">Start Date</param>
        /// <param name="endDate">End Date</param>
        /// <param name="startIndex">Start index for paging</param>
        /// <param name="endIndex">End index for paging</param>
        /// <param name="sortBy">Column to sort</param>
        /// <returns>A collection of articles along with the total count</returns>
        public ArticleCollection GetArticles(int siteId, string sortBy, int? startIndex, int? endIndex,
            string articleTypeIds, DateTime? startDate, DateTime? endDate, string title, int? authorId, int? articleId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
                   database.GetStoredProcCommand(
                   "adminArticle_GetArticleBySiteIdArticleTypeIdsFilteredPageList");

            // populate input parameters
            database.AddInParameter(dbCommand,
                                    "siteId",
                                    DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "sortBy", DbType.String, sortBy);
            database.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            database.AddInParameter(dbCommand, "articleTypes", DbType.String, articleTypeIds);
            database.AddInParameter(dbCommand, "startDate", DbType.DateTime, startDate);
            database.AddInParameter(dbCommand, "endDate", DbType.DateTime, endDate);
            database.AddInParameter(dbCommand, "title", DbType.String, title);
            database.AddInParameter(dbCommand, "authorId", DbType.Int32, authorId);
            database.AddInParameter(dbCommand, "articleId", DbType.Int32, articleId);
            // numberOfRows carries the total matching count, not the page size.
            database.AddOutParameter(dbCommand, "numberOfRows", DbType.Int32, 4);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (
                NullableDataReader reader =
                     new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            // set the number of rows returned from this stored procedure
            articles.TotalCount = (int)database.GetParameterValue(dbCommand, "numberOfRows");

            return articles;
        }

        /// <summary>
        /// Groups review ids by product id, keeping only rows whose associated content type is
        /// Product.
        /// </summary>
        public Dictionary<int, List<int>> GetReviewIdProductList(ReviewListQueryParameter parameter)
        {
            var reviewIdProductList = new Dictionary<int, List<int>>();

            if (parameter != null)
            {
                var reviewListQueryBuilder = new ReviewListQueryBuilder(parameter);

                // get the database object
                Database database = DatabaseFactory.CreateDatabase();

                DbCommand dbCommand = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");

                database.AddInParameter(dbCommand, "query", DbType.String, reviewListQueryBuilder.BuildReviewIdProductListQuery());
                database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

                using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
                {
                    while (reader.Read())
                    {
                        int productId;
                        int reviewId;
                        int contentTypeId;
                        // Each value is already an Int32, so the format and parse round trip
                        // always succeeds; if a column is missing, the reader's own lookup fails
                        // instead.
                        if (int.TryParse(reader.GetInt32("associated_content_id").ToString(CultureInfo.InvariantCulture), out productId))
                        {
                            if (int.TryParse(reader.GetInt32("id").ToString(CultureInfo.InvariantCulture), out reviewId))
                            {
                                if (int.TryParse(reader.GetInt32("associated_content_type_id").ToString(CultureInfo.InvariantCulture), out contentTypeId)
                                    && contentTypeId == (int)ContentType.Product)
                                {
                                    // A review id already listed for a product is not added again,
                                    // so each list holds distinct ids in the order they were first
                                    // read.
                                    if (reviewIdProductList.ContainsKey(productId))
                                    {
                                        if (!reviewIdProductList[productId].Contains(reviewId))
                                        {
                                            reviewIdProductList[productId].Add(reviewId);
                                        }
                                    }
                                    else
                                    {
                                        reviewIdProductList.Add(productId, new List<int> { reviewId });
                                    }
                                }
                            }
                        }
                    }

                }
            }

            // Returns an empty dictionary when the parameter is null.
            return reviewIdProductList;
        }

        public FeaturedVendorArticleInformationCollection GetFeaturedVendorArticles(int siteId, int startIndex, int endIndex
            , string articleTypeIds)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
                database.GetStoredProcCommand("publicArticle_GetFeaturedVendorArticleBySiteIdArticleTypeIds");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "startIndex", DbType.Int32, startIndex);
            database.AddInParameter(dbCommand, "endIndex", DbType.Int32, endIndex);
            // An empty type list is sent as null rather than as an empty string.
            database.AddInParameter(dbCommand, "articleTypeIds", DbType.String, string.IsNullOrEmpty(articleTypeIds) ? null : articleTypeIds);
            database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

            // build an FeaturedVendorArticleInformation collection
            FeaturedVendorArticleInformationCollection featuredVendorArticles = new FeaturedVendorArticleInformationCollection();

            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    featuredVendorArticles.Add(
                        new FeaturedVendorArticleInformation()
                        {
                            Article = article,
                            VendorId = reader.GetInt32("vendor_id")
                        });
                }
            }

            // set the number of rows returned from this stored procedure
            featuredVendorArticles.TotalCount = (int)database.GetParameterValue(dbCommand, "totalCount");

            return featuredVendorArticles;
        }

        public ArticleCollection GetProductReviewsByProductId(int productId, int startIndex, int endIndex, int siteId)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand =
                database.GetStoredProcCommand("publicArticle_GetProductReviewsByProductId");

            // populate input parameters
            database.AddInParameter(dbCommand,
                "@siteId",
                DbType.String, siteId);
            database.AddInParameter(dbCommand, "@productId", DbType.Int32, productId);
            database.AddInParameter(dbCommand, "@startIndex", DbType.Int32, startIndex);
            database.AddInParameter(dbCommand, "@endIndex", DbType.Int32, endIndex);
            database.AddOutParameter(dbCommand, "@totalCount", DbType.Int32, 4);

            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (
                NullableDataReader reader =
                     new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the article entity to the collection
                    articles.Add(article);
                }
            }

            // set the number of rows returned from this stored procedure
            articles.TotalCount = (int)database.GetParameterValue(dbCommand, "@totalCount");

            return articles;
        }

        /// <summary>
        /// Maps each article id to its view count, which is null when the views column is null.
        /// </summary>
        public Dictionary<int, int?> GetArticleViews(string articleIds, ContentPageViewSummaryType viewType)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("publicSearchCategory_GetArticleViewsByArticleIdsList");

            // populate input parameters
            database.AddInParameter(dbCommand, "@articleIds", DbType.String, articleIds);
            // The enum value is boxed and passed with DbType.Int32, so it goes through as its
            // underlying integer value.
            database.AddInParameter(dbCommand, "@viewType", DbType.Int32, viewType);

            var articleViews = new Dictionary<int, int?>();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var articleId = reader.GetInt32("article_id");
                    // Assigning through the indexer means a repeated article_id keeps the value
                    // from the last row read.
                    articleViews[articleId] = reader.GetNullableInt32("views");
                }
            }

            return articleViews;
        }

        public ArticleCollection GetArticlesForSiteWithPaging(int siteId, int pageStart, int pageEnd)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_GetArticlesForSiteWithPaging");

            // populate input parameters
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            // pageStart is an int but is sent as DbType.String.
            database.AddInParameter(dbCommand, "pageStart", DbType.String, pageStart);
            database.AddInParameter(dbCommand, "pageEnd", DbType.Int32, pageEnd);
            // This output parameter is declared with size 10, while most of the others use 4; the
            // result is still cast to int.
            database.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 10);
            // build an Article collection
            ArticleCollection articles = new ArticleCollection();
            using (
                NullableDataReader reader =
                     new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the articles entity to the collection
                    articles.Add(article);
                }
            }
            // set the number of rows returned from this stored procedure
            articles.TotalCount = (int)database.GetParameterValue(dbCommand, "totalCount");

            return articles;
        }

        #region Protected implementation

        /// <summary>
        /// The delete, insert, update and select procedure names below are used by the shared
        /// operations in BaseDao.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticle"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticle"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticle"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetArticleDetail"; }
        }

        /// <summary>
        /// Maps one result row onto an Article; every column named here must be in the result set
        /// of each procedure that feeds it, or the reader lookup fails for that row.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Entities.Article entity)
        {
            // The base mapping runs first, so the shared columns are set before the
            // article-specific ones and none of them are overwritten here.
            base.PopulateEntityFromReader(reader, entity);

            entity.TypeId = reader.GetInt32("article_type_id");
            entity.Title = reader.GetString("article_title");
            entity.SubTitle = reader.GetString("article_sub_title");
            entity.Summary = reader.GetString("article_summary");
            entity.SiteId = reader.GetInt32("site_id");
            entity.FeaturedIdentifier = reader.GetInt32("featured_identifier");
            entity.IsArticleTemplate = reader.GetBoolean("is_article_template");
            entity.IsExternal = reader.GetBoolean("is_external");
            entity.ShortTitle = reader.GetString("article_short_title");
            entity.ThumbnailImageCode = reader.GetString("thumbnail_image_code");
            // date_published is read as a non-nullable DateTime, unlike start_date and end_date,
            // so the rows are expected to always carry a value.
            entity.DatePublished = reader.GetDateTime("date_published");
            entity.StartDate = reader.GetNullableDateTime("start_date");
            entity.EndDate = reader.GetNullableDateTime("end_date");
            entity.Published = reader.GetBoolean("published");
            entity.ExternalUrlId = reader.GetNullableInt32("external_url_id");
            entity.ArticleTemplateId = reader.GetNullableInt32("article_template_id");
            entity.OpenInNewWindow = reader.GetBoolean("open_new_window");
            // The four 64-bit flag columns are copied as they stand and are written back in the
            // same order by PopulateParametersFromEntity and RestoreArchivedArticle.
            entity.Flag1 = reader.GetInt64("flag1");
            entity.Flag2 = reader.GetInt64("flag2");
            entity.Flag3 = reader.GetInt64("flag3");
            entity.Flag4 = reader.GetInt64("flag4");
            entity.SearchContentModified = reader.GetBoolean("search_content_modified");
            entity.Deleted = reader.GetBoolean("deleted");
            entity.ExcludeFromSearch = reader.GetBoolean("exclude_from_search");
        }

        /// <summary>
        /// Builds the parameters for the insert and update procedures; the names here must match
        /// the procedure parameters, and the base parameters are added first.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Entities.Article entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            
            db.AddInParameter(command, "articleTypeId", DbType.Int32, entity.TypeId);
            db.AddInParameter(command, "articleTitle", DbType.String, entity.Title);
            db.AddInParameter(command, "articleSubTitle", DbType.String, entity.SubTitle);
            db.AddInParameter(command, "articleSummary", DbType.String, entity.Summary);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            // FeaturedIdentifier is read as an Int32 but is sent as DbType.String, so the value
            // round-trips through its text form.
            db.AddInParameter(command, "featuredIdentifier", DbType.String, entity.FeaturedIdentifier);
            db.AddInParameter(command, "isArticleTemplate", DbType.Boolean, entity.IsArticleTemplate);
            db.AddInParameter(command, "isExternal", DbType.Boolean, entity.IsExternal);
            db.AddInParameter(command, "articleShortTitle", DbType.String, entity.ShortTitle);
            db.AddInParameter(command, "thumbnailImageCode", DbType.String, entity.ThumbnailImageCode);
            db.AddInParameter(command, "datePublished", DbType.DateTime, entity.DatePublished);
            db.AddInParameter(command, "startDate", DbType.DateTime, entity.StartDate);
            db.AddInParameter(command, "endDate", DbType.DateTime, entity.EndDate);
            db.AddInParameter(command, "published", DbType.Boolean, entity.Published);
            db.AddInParameter(command, "externalUrlId", DbType.Int32, entity.ExternalUrlId);
            db.AddInParameter(command, "articleTemplateId", DbType.Int32, entity.ArticleTemplateId);
            // OpenInNewWindow is a bool but is sent as DbType.Int32, so the provider converts it
            // to 0 or 1.
            db.AddInParameter(command, "openNewWindow", DbType.Int32, entity.OpenInNewWindow);
            db.AddInParameter(command, "flag1", DbType.Int64, entity.Flag1);
            db.AddInParameter(command, "flag2", DbType.Int64, entity.Flag2);
            db.AddInParameter(command, "flag3", DbType.Int64, entity.Flag3);
            db.AddInParameter(command, "flag4", DbType.Int64, entity.Flag4);
            db.AddInParameter(command, "searchContentModified", DbType.Boolean, entity.SearchContentModified);
            db.AddInParameter(command, "deleted", DbType.Boolean, entity.Deleted);
            db.AddInParameter(command, "excludeFromSearch", DbType.Boolean, entity.ExcludeFromSearch);
        }

        /// <summary>
        /// Marks articles as archived based on the last run date, passed under the name
        /// last_rundate.
        /// </summary>
        public void UpdateArchivedByArtcle(DateTime lastRunDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_UpdateArchivedByArtcle");
            database.AddInParameter(dbCommand, "last_rundate", DbType.DateTime, lastRunDate);
            database.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Pages through the article ids to archive by keyset: pass the last id processed and a
        /// limit, for example 0 and then the last id returned, until a call returns an empty list.
        /// </summary>
        public List<int> GetArchivingArticleIdsList(int lastProcessedArticleId, int articleLimit)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_GetArchivingArticleIdsList");
            database.AddInParameter(dbCommand, "limit", DbType.Int32, articleLimit);
            database.AddInParameter(dbCommand, "lastProcessedArticleId", DbType.Int32, lastProcessedArticleId);
            List<int> articleIds = new List<int>();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    articleIds.Add(reader.GetInt32("id"));
                }
            }
            return articleIds;        
        }

        /// <summary>
        /// Removes one archived article and its related rows in a single procedure call.
        /// </summary>
        public void RemoveArchivedArticleAndRelations(int articleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_RemoveArchivedArticleAndRelations");
            database.AddInParameter(dbCommand, "articleId", DbType.Int32, articleId);
            database.ExecuteNonQuery(dbCommand);
        }

        //ArticleArchivingServiceLogic
        public ArticleSyncDto GetArticleHierarchyForArchiveService(int articleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_ArticleArchivePopulateData");
            database.AddInParameter(dbCommand, "article_id", DbType.Int32, articleId);

            // The DTO is created before the query runs, so an empty result still returns a
            // non-null object.
            ArticleSyncDto result = new ArticleSyncDto();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                result.PopulateEntityFromReader(reader);
            }
            
            return result;
        }

        /// <summary>
        /// Writes the full article back, including its Id, Created and Enabled values, which
        /// PopulateParametersFromEntity does not send.
        /// </summary>
        public void RestoreArchivedArticle(Entities.Article article)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_RestoreArchivedArticle");

            database.AddInParameter(dbCommand, "articleId", DbType.Int32, article.Id);
            database.AddInParameter(dbCommand, "articleTypeId", DbType.Int32, article.TypeId);
            database.AddInParameter(dbCommand, "articleTitle", DbType.String, article.Title);
            database.AddInParameter(dbCommand, "articleSubTitle", DbType.String, article.SubTitle);
            database.AddInParameter(dbCommand, "articleSummary", DbType.String, article.Summary);
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, article.SiteId);
            // FeaturedIdentifier is sent as text, as on insert and update.
            database.AddInParameter(dbCommand, "featuredIdentifier", DbType.String, article.FeaturedIdentifier);
            database.AddInParameter(dbCommand, "isArticleTemplate", DbType.Boolean, article.IsArticleTemplate);
            database.AddInParameter(dbCommand, "isExternal", DbType.Boolean, article.IsExternal);
            database.AddInParameter(dbCommand, "articleShortTitle", DbType.String, article.ShortTitle);
            database.AddInParameter(dbCommand, "thumbnailImageCode", DbType.String, article.ThumbnailImageCode);
            database.AddInParameter(dbCommand, "datePublished", DbType.DateTime, article.DatePublished);
            database.AddInParameter(dbCommand, "startDate", DbType.DateTime, article.StartDate);
            database.AddInParameter(dbCommand, "endDate", DbType.DateTime, article.EndDate);
            database.AddInParameter(dbCommand, "published", DbType.Boolean, article.Published);
            database.AddInParameter(dbCommand, "externalUrlId", DbType.Int32, article.ExternalUrlId);
            database.AddInParameter(dbCommand, "articleTemplateId", DbType.Int32, article.ArticleTemplateId);
            // As in PopulateParametersFromEntity, the bool is sent as DbType.Int32.
            database.AddInParameter(dbCommand, "openNewWindow", DbType.Int32, article.OpenInNewWindow);
            database.AddInParameter(dbCommand, "flag1", DbType.Int64, article.Flag1);
            database.AddInParameter(dbCommand, "flag2", DbType.Int64, article.Flag2);
            database.AddInParameter(dbCommand, "flag3", DbType.Int64, article.Flag3);
            database.AddInParameter(dbCommand, "flag4", DbType.Int64, article.Flag4);
            database.AddInParameter(dbCommand, "searchContentModified", DbType.Boolean, article.SearchContentModified);
            database.AddInParameter(dbCommand, "deleted", DbType.Boolean, article.Deleted);
            database.AddInParameter(dbCommand, "excludeFromSearch", DbType.Boolean, article.ExcludeFromSearch);
            database.AddInParameter(dbCommand, "created", DbType.DateTime, article.Created);
            database.AddInParameter(dbCommand, "enabled", DbType.Boolean, article.Enabled);
            database.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Runs without parameters and resets state across all articles that are not archivable.
        /// </summary>
        public void ResetNonArchivableArticles()
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_ResetNonArchivableArticles");
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// The list of ids is passed as one string parameter, and its format is up to the
        /// procedure.
        /// </summary>
        public ArticleCollection GetArticlesByArticleIds(string articleIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("publicArticle_GetArticlesByArticleIds");

            database.AddInParameter(dbCommand, "articleIdList", DbType.String, articleIds);

            ArticleCollection collection = new ArticleCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Entities.Article entity = new Entities.Article();

                    PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Updates the archive status of a single article by id.
        /// </summary>
        public void UpdateArticleArchiveStatus(int articleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("adminArticle_UpdateArticleArchiveStatus");
            database.AddInParameter(dbCommand, "articleId", DbType.Int32, articleId);
            database.ExecuteNonQuery(dbCommand);
        }

        #endregion

        /// <summary>
        /// number sets the maximum number of items, and articleId is passed along with the type and
        /// search option lists; allArticles is passed straight through.
        /// </summary>
        public ArticleCollection GetArticlesByArticleTypeAndSearchOptions(int number, int articleId, string articleTypeIds, string searchoptionIds,
            int siteId, bool allArticles)
        {
            // get the database object
            Database database = DatabaseFactory.CreateDatabase();

            // get a db command wrapper for the stored procedure
            DbCommand dbCommand = database.GetStoredProcCommand("publicArticle_GettArticlesByArticleTypeAndSearchOptions");

            database.AddInParameter(dbCommand, "numberOfItems", DbType.Int32, number);
            database.AddInParameter(dbCommand, "articleId", DbType.Int32, articleId);
            database.AddInParameter(dbCommand, "articleTypeIds", DbType.String, articleTypeIds);
            database.AddInParameter(dbCommand, "searchoptionIds", DbType.String, searchoptionIds);
            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            database.AddInParameter(dbCommand, "allArticles", DbType.Boolean, allArticles);

            // build an ArticleCollection collection
            ArticleCollection articles = new ArticleCollection();
            using (NullableDataReader reader =
                new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // create a new entity
                    Entities.Article article = new Entities.Article();

                    PopulateEntityFromReader(reader, article);

                    // add the articles entity to the collection
                    articles.Add(article);
                }
            }
            return articles;
        }
    }
}

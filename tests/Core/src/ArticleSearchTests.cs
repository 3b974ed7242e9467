/*
 * Indexes four article documents straight into the demo_article index over HTTP, then queries them
 * through ArticleSearchElasticsearchDataManager twice: once as a filtered, title-sorted, paged
 * list and once as the articles linked to a product. The ids, categories, types and product ids
 * are chosen so that each query keeps a known subset: Delta alone is in category 5101 and has no
 * product, and Charlie alone has type 2.
 */
using System.Configuration;
using System.Linq;
using System.Net;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.DataManager;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.UI.Articles;
using MelraDex.Elastic.Core.QueryBuilders.Document;
using Newtonsoft.Json;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Article search through ArticleSearchElasticsearchDataManager, against the Elasticsearch stand-in that
    /// scripts/servers.sh starts (stubs/elasticsearch), in the article index of the demo site (code "demo").
    /// </summary>
    public class ArticleSearchTests
    {
        /// <summary>
        /// Builds an ArticleDocument for site 1 with one category and any number of product ids,
        /// and PUTs it at its own id, so running the test again replaces the four documents instead
        /// of adding copies.
        /// </summary>
        private static void Index(int id, string name, int publishedDate, int typeId, int categoryId, params int[] productIds)
        {
            var article = new ArticleDocument
            {
                SiteId = 1, ContentId = id, DisplayName = name, PublishedDate = publishedDate,
                ArticleType = new ArticleTypeDocument { Id = typeId }, Categories = new[] { categoryId }.ToList(),
                ArticleProductIds = productIds.ToList()
            };
            string server = ConfigurationManager.AppSettings["MelraDex.ElasticSearch.SearchProvider.ServerAddress"] + ":"
                + ConfigurationManager.AppSettings["MelraDex.ElasticSearch.SearchProvider.ServerPort"];
            using (var client = new WebClient())
            {
                // The body is serialized JSON, so the request declares that content type.
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.UploadString(server + "/demo_article/_doc/" + id, "PUT", JsonConvert.SerializeObject(article));
            }
        }

        [Fact]
        public void ASitesArticlesAreFilteredSortedAndPagedAndAProductsArticlesFound()
        {
            Index(5001, "Alpha", 2021045, 1, 5100, 5200);
            Index(5002, "Bravo", 2021100, 1, 5100, 5200);
            Index(5003, "Charlie", 2021200, 2, 5100, 5200);
            Index(5004, "Delta", 2021010, 1, 5101);
            var dataManager = new ArticleSearchElasticsearchDataManager(1);

            // category 5100, by title from Z to A, rows 2 to 3
            var parameter = new ArticleListQueryParameter
            {
                SiteId = 1, SortBy = ((int)ArticleSort.Title).ToString(), SortByOrder = SortOrder.Descending, StartIndex = 2, EndIndex = 3
            };
            parameter.CategoryIdList.Add(5100);
            ListArticleInformationCollection list = dataManager.GetArticleCollection(parameter, false, 2);
            // Category 5100 keeps Alpha, Bravo and Charlie; by title descending they stand as
            // Charlie, Bravo, Alpha, so rows 2 to 3 are Bravo then Alpha, while TotalCount still
            // counts all three.
            Assert.Equal(new[] { "Bravo", "Alpha" }, list.Select(info => info.Article.Title));
            Assert.Equal(3, list.TotalCount);
            // list[0] is Bravo, indexed with 2021100, so this checks how that stored integer comes
            // back as a DateTime.
            Assert.Equal(new System.DateTime(2021, 4, 10), list[0].Article.DatePublished);

            // the type 1 articles of product 5200, newest first
            ArticleCollection articles = dataManager.GetArticles(1, 0, 5200);
            // Charlie is type 2 and Delta lacks product 5200, leaving 5002 and 5001; 5002 comes
            // first because its published value 2021100 is larger than 2021045.
            Assert.Equal(new[] { 5002, 5001 }, articles.Select(article => article.Id));
        }
    }
}

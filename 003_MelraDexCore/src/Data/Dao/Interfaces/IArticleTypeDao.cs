using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for article types, their link to pages and products, and counts of articles per
    /// type.
    /// </summary>
    public interface IArticleTypeDao : IDao<ArticleType>
    {
        ArticleTypeCollection GetArticleTypes(int siteId);

        /// <summary>
        /// Gets the article type for the pageId.
        /// </summary>
        /// <param name="pageId">The page id.</param>
        ArticleType GetArticleType(int pageId);

        /// <summary>
        /// Deletes a site's article types and clears cached results so removed types are not
        /// served.
        /// </summary>
        [ClearCache(false)]
        void DeleteArticleType(int siteId);

        /// <summary>
        /// Gets the related article types.
        /// </summary>
        /// <param name="productId">The product id.</param>
        Dictionary<ArticleType, int> GetRelatedArticleTypes(int productId);

        /// <summary>
        /// Gets the article types.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="limit">The limit.</param>
        ArticleTypeCollection GetArticleTypes(int siteId, string searchText, int limit);

        /// <summary>
        /// Gets the article types.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        ArticleTypeCollection GetArticleTypes(int siteId, int pageIndex, int pageSize);

        /// <summary>
        /// Gets the product article count.
        /// </summary>
        /// <param name="productIds">The product ids.</param>
        /// <param name="articleTypeIds">The article type ids.</param>
        /// <param name="geoLocation">The geo location.</param>
        [NoCache]
        ProductArticleInformationCollection GetProductArticleCountForArticleTypes(string productIds,
                            string articleTypeIds, GeoLocation geoLocation);

        /// <summary>
        /// Gets the article types for the given articleIds.
        /// </summary>
        /// <param name="articleIds">The article ids.</param>
        ArticleTypeCollection GetArticleTypes(string articleIds);

        /// <summary>
        /// Maps each article id to its article type.
        /// </summary>
        Dictionary<int, ArticleType> GetArticleTypesOfArticles(string articleIds);

        /// <summary>
        /// Maps each product id to information about its articles.
        /// </summary>
        Dictionary<int, ProductArticleInformationCollection> GetArticlesOfProducts(string productIds);

        /// <summary>
        /// Gets the article types under a site that are part of a sidebar reference group,  given an array of article type ids.
        /// </summary>
        /// <param name="articleTypeIds">The article type ids.</param>
        /// <returns>Collection of article types</returns>
        ArticleTypeCollection GetArticleTypesByArticleTypeIds(string articleTypeIds);
    }
}

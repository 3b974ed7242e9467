/*
 * Declares the search operations a query service offers on top of IElasticSearchBase, grouped by
 * what is searched: site-wide content, category and vendor product listings, forum threads and
 * article lists. Site-wide methods take a SiteSearchInformation and return either a typed result
 * document or a list of common result documents. Category methods take CategorySearchInformation
 * or its featured-product variant. Vendor-compressed variants also take a list of ints, and the
 * admin info methods take an existing AdminCategorySearchInformation and return the same type. The
 * interface holds no state, so call order is left to implementations.
 */
using System.Collections.Generic;
using MelraDex.Elastic.Core.Data.CompositeEntities;
using MelraDex.Elastic.Core.Data.Dao;
using MelraDex.Elastic.Core.Data.Entities;
using MelraDex.Elastic.Core.QueryBuilders.Document;

namespace MelraDex.Elastic.Core.Interfaces
{
    public interface IElasticSearchQueries : IElasticSearchBase
    {
        #region :: SITE WIDE ::

        /// <summary>
        /// Takes the same input as SearchSiteWideFilteredArticles but returns a single
        /// SiteSearchArticleResultDocument instead of a list.
        /// </summary>
        SiteSearchArticleResultDocument SearchSiteWideFilteredArticlesWithGroup(SiteSearchInformation info);
        List<SiteSearchCommonResultDocument> SearchSiteWideFilteredArticles(SiteSearchInformation info);
        SiteSearchCategoryResultDocument SearchSiteWideFilteredCategories(SiteSearchInformation info);
        SiteSearchProductResultDocument SearchSiteWideFilteredProducts(SiteSearchInformation info);
        SiteSearchVendorResultDocument SearchSiteWideFilteredVendors(SiteSearchInformation info);
        #endregion

        #region :: CATEGORY - VENDOR ::

        CategoryProductResultDocument SearchFilteredCategoryProducts(CategorySearchInformation info);
        /// <summary>
        /// pagedVendors is a list of int values the caller supplies alongside the usual category
        /// search input.
        /// </summary>
        CategoryProductResultDocument SearchVendorCompressedProducts(CategorySearchInformation info, List<int> pagedVendors);
        CategoryProductResultDocument SearchVendorCompressedFeaturedProducts(CategorySearchFeaturedProductInformation info, List<int> pagedVendors);
        CategoryProductResultDocument SearchFeaturedProducts(CategorySearchFeaturedProductInformation info);

        List<AggregationBucketDocument> SearchUniqueVendors(CategorySearchInformation info);
        /// <summary>
        /// resultsCount is a plain int; SearchFeaturedCompressedVendors takes the same kind of
        /// count but returns aggregation buckets instead of a product result document.
        /// </summary>
        CategoryProductResultDocument SearchCompressedVendors(CategorySearchInformation info, int resultsCount);
        List<AggregationBucketDocument> SearchFeaturedCompressedVendors(CategorySearchFeaturedProductInformation info, int resultsCount);
        CategoryProductResultDocument SearchSqlBasedCategoryProducts(CategorySearchInformation info);
        CategoryProductResultDocument SearchSqlBasedFeaturedProducts(CategorySearchFeaturedProductInformation info);
        List<CategoryProductHitDocument> SearchChildProducts(CategorySearchInformation info);
        AdminCategorySearchInformation GetAdminCategorySearchInfo(CategorySearchInformation basicInfo, AdminCategorySearchInformation result);
        AdminCategorySearchInformation GetAdminCategorySearchFeaturedInfo(CategorySearchFeaturedProductInformation featuredInfo, AdminCategorySearchInformation result);
        AdminCategorySearchInformation GetAdminVendorCompressedCategorySearchInfo(CategorySearchInformation basicInfo, AdminCategorySearchInformation result, List<int> vendors);
        AdminCategorySearchInformation GetAdminVendorCompressedCategorySearchFeaturedInfo(CategorySearchFeaturedProductInformation featuredInfo, AdminCategorySearchInformation result, List<int> vendors);

        List<ProgressiveFilterInformation> GetValidSearchOptionAndVendorValues(List<ProgressiveFilterInformation> filters);
        int GetFilteredCategoryProductsCount(CategorySearchInformation info);
        /// <summary>
        /// The result is keyed first by ContentType and then by an int, and each inner entry maps
        /// to a double.
        /// </summary>
        Dictionary<ContentType, Dictionary<int, double>> GetAdminSiteSearchInfo(SiteSearchInformation info);
        #endregion

        SiteSearchForumThreadResultDocument SearchSiteWideFilteredForumThreads(SiteSearchInformation info);

        GeneralArticleResultDocument SearchArticlesForArticleList(ArticleListQueryParameter parameter);
        /// <summary>
        /// articleIds is passed as a single string, while customPropertyIds is a list of ints;
        /// GetAuthorInformation takes articleIds as a string in the same way.
        /// </summary>
        GeneralArticleResultDocument SearchCustomPropertiesForArticleList(int siteId, string articleIds, List<int> customPropertyIds);
        GeneralArticleResultDocument GetArticleSection(int siteId, int articleSectionId);
        GeneralArticleResultDocument GetAuthorInformation(int siteId, string articleIds);
        GeneralArticleResultDocument GetArticlesByProductId(int siteId, int articleTypeId, int productId);
        SiteSearchAllResultsListDocument SearchSiteWideFilteredAllContent(SiteSearchInformation info);
        SiteSearchCategoryResultDocument SearchSiteWideFilteredCategoriesWithScore(SiteSearchInformation info);
        /// <summary>
        /// The wildcard variants use the same SiteSearchInformation input and the same result types
        /// as their filtered counterparts above.
        /// </summary>
        SiteSearchProductResultDocument SearchSiteWideProductsWithWildcard(SiteSearchInformation info);
        SiteSearchCategoryResultDocument SearchSiteWideCategoriesWithWildcard(SiteSearchInformation info);
        List<SiteSearchCommonResultDocument> SearchSiteWideArticlesWithWildcard(SiteSearchInformation info);
    }
}

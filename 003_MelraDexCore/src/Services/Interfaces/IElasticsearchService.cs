using System.Collections.Generic;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Elastic.Core.Data.CompositeEntities;
using MelraDex.Elastic.Core.Data.Entities;
using MelraDex.Elastic.Core.Enums;
using MelraDex.Elastic.Core.QueryBuilders.Document;
using MelraDex.Elastic.Core.SearchModels;
using SiteSearchInformation = MelraDex.Core.Data.CompositeEntities.SiteSearchInformation;
using CategorySearchInformation = MelraDex.Core.Data.CompositeEntities.CategorySearchInformation;
using CategorySearchFeaturedProductInformation = MelraDex.Core.Data.CompositeEntities.CategorySearchFeaturedProductInformation;
using AdminCategorySearchInformation = MelraDex.Core.Data.CompositeEntities.AdminCategorySearchInformation;

namespace MelraDex.Core.Services.Interfaces
{
    public interface IElasticsearchService
    {
        /// <summary>
        /// Searches the site wide filtered articles with group.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        SiteSearchArticleResultDocument SearchSiteWideFilteredArticlesWithGroup(SiteSearchInformation info);

        /// <summary>
        /// Searches the site wide filtered articles.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        List<SiteSearchCommonResultDocument> SearchSiteWideFilteredArticles(SiteSearchInformation info);

        /// <summary>
        /// Searches the site wide filtered categories.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        SiteSearchCategoryResultDocument SearchSiteWideFilteredCategories(SiteSearchInformation info);

        /// <summary>
        /// Searches the site wide filtered products.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        SiteSearchProductResultDocument SearchSiteWideFilteredProducts(SiteSearchInformation info);

        /// <summary>
        /// Searches the site wide filtered vendors.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        SiteSearchVendorResultDocument SearchSiteWideFilteredVendors(SiteSearchInformation info);

        /// <summary>
        /// Creates an article index.
        /// </summary>
        void CreateArticleIndex(string indexName, string tokenizer, string synonymFile, Dictionary<int, int> searchGroupIdsandBoost);

        /// <summary>
        /// Creates a vendor index.
        /// </summary>
        void CreateVendorIndex(string indexName, string tokenizer, string synonymFile);

        /// <summary>
        /// Creates a forum thread index.
        /// </summary>
        void CreateForumThreadIndex(string indexName, string tokenizer, string synonymFile);

        /// <summary>
        /// Creates a product index.
        /// </summary>
        void CreateProductIndex(string indexName, string tokenizer, string synonymFile, Dictionary<int, int> searchGroupIdsandBoost, Dictionary<int, int> specTypeIdsandBoost);

        /// <summary>
        /// Checks if an index exists in elasticsearch.
        /// </summary>
        /// <param name="siteCode">Name of the index.</param>
        /// <param name="server">The server name to connect with while defining document types</param>
        bool IndexExists(string siteCode, string server = null);

        /// <summary>
        /// Gets the products of the particular category and fiter information
        /// </summary>
        /// <param name="info">The category search information with filter and sorter</param>
        /// <returns></returns>
        CategoryProductResultDocument SearchFilteredCategoryProducts(CategorySearchInformation info);

        /// <summary>
        /// Gets the vendor categorized products.
        /// </summary>
        /// <param name="info">The category search information with filter and sorter</param>
        /// <param name="pagedVendors">The paged vendor ids.</param>
        /// <returns></returns>
        CategoryProductResultDocument SearchVendorCompressedProducts(CategorySearchInformation info, List<int> pagedVendors);

        /// <summary>
        /// Gets the products of the particular category and fiter information for featured products
        /// </summary>
        /// <param name="info">The category search information with filter and sorter</param>
        /// <returns></returns>
        CategoryProductResultDocument SearchFeaturedProducts(CategorySearchFeaturedProductInformation info);

        /// <summary>
        /// Gets the products of the particular category and fiter information
        /// </summary>
        /// <param name="info">The category search information with filter and sorter</param>
        /// <returns></returns>
        CategoryProductResultDocument SearchSqlBasedCategoryProducts(CategorySearchInformation info);

        /// <summary>
        /// Gets the products of the particular category and fiter information
        /// </summary>
        /// <param name="info">The category search information with filter and sorter</param>
        /// <returns></returns>
        CategoryProductResultDocument SearchSqlBasedFeaturedProducts(CategorySearchFeaturedProductInformation info);

        /// <summary>
        /// Gets the vendor ids for the particular category
        /// </summary>
        /// <param name="info">The category search information with filter and sorter</param>
        /// <returns></returns>
        List<AggregationBucketDocument> SearchUniqueVendors(CategorySearchInformation info);

        /// <summary>
        /// Gets the vendor categorized products.
        /// </summary>
        /// <param name="info">The category search information with filter and sorter</param>            
        /// <param name="resultsCount">The maximum counts of search results to be reterieved.</param>
        /// <returns></returns>
        CategoryProductResultDocument SearchCompressedVendors(CategorySearchInformation info, int resultsCount);

        /// <summary>
        ///  Gets the vendor ids for the particular category
        /// </summary>
        /// <param name="info">The category search information with filter and sorter</param>
        /// <param name="resultsCount">The maximum count of vendor results to be reterieved.</param>
        /// <returns></returns>
        List<AggregationBucketDocument> SearchFeaturedCompressedVendors(CategorySearchFeaturedProductInformation info, int resultsCount);

        /// <summary>
        /// gets the Admin category search Info for product sorting and filtering
        /// </summary>
        /// <param name="basicInfo">The category search info</param>
        /// <param name="result">Result of type AdminCategorySearchInformation</param>
        /// <returns></returns>
        AdminCategorySearchInformation GetAdminCategorySearchInfo(CategorySearchInformation basicInfo, AdminCategorySearchInformation result);

        /// <summary>
        /// gets the Admin category search Info for featured products.
        /// </summary>
        /// <param name="featuredInfo">The category featured product search info</param>
        /// <param name="result">Result of type AdminCategorySearchInformation</param>
        /// <returns></returns>            
        AdminCategorySearchInformation GetAdminCategorySearchFeaturedInfo(CategorySearchFeaturedProductInformation featuredInfo, AdminCategorySearchInformation result);

        /// <summary>
        /// Gets the admin category search information vendor compress.
        /// </summary>
        /// <param name="basicInfo">The basic information.</param>
        /// <param name="result">The result.</param>
        /// <param name="vendors">The vendors.</param>
        /// <returns></returns>
        AdminCategorySearchInformation GetAdminVendorCompressedCategorySearchInfo(CategorySearchInformation basicInfo, AdminCategorySearchInformation result, List<int> vendors);

        /// <summary>
        /// Gets the admin category search information vendor compress featured.
        /// </summary>
        /// <param name="featuredInfo">The featured information.</param>
        /// <param name="result">The result.</param>
        /// <param name="vendors">The vendors.</param>
        /// <returns></returns>
        AdminCategorySearchInformation GetAdminVendorCompressedCategorySearchFeaturedInfo(CategorySearchFeaturedProductInformation featuredInfo, AdminCategorySearchInformation result, List<int> vendors);

        /// <summary>
        /// A method to delete a bulk of document documents
        /// </summary>
        BulkDeleteResponseDocument DeleteDocuments(string siteCode, List<int> documents, DocumentType indexType, string server);

        /// <summary>
        /// A method to index a document
        /// </summary>
        BulkDeleteResponseDocument IndexArticleDocuments(List<SearchArticleModel> documents, string siteCode, string server);

        /// <summary>
        /// A method to index a document
        /// </summary>
        BulkDeleteResponseDocument IndexVendorDocuments(List<SearchVendorModel> documents, string siteCode, string server);

        /// <summary>
        /// A method to index a document
        /// </summary>
        BulkDeleteResponseDocument IndexProductDocuments(List<SearchProductModel> documents, string siteCode, string server);

        /// <summary>
        /// A method to index a forum thread document.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <param name="siteCode">The site code.</param>
        /// <param name="server">The server.</param>
        /// <returns></returns>
        BulkDeleteResponseDocument IndexForumThreadDocuments(List<SearchForumThreadModel> documents, string siteCode, string server);

        /// <summary>
        /// Gets the child products.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        List<CategoryProductHitDocument> SearchChildProducts(CategorySearchInformation info);

        /// <summary>
        /// Gets the valid search option and vendor values.
        /// </summary>
        /// <param name="filters">The filters.</param>
        /// <returns></returns>
        List<MelraDex.Elastic.Core.Data.CompositeEntities.ProgressiveFilterInformation> GetValidSearchOptionAndVendorValues(List<MelraDex.Core.Data.CompositeEntities.ProgressiveFilterInformation> filters);

        /// <summary>
        /// Gets the admin site search information.
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        Dictionary<MelraDex.Elastic.Core.Data.Entities.ContentType, Dictionary<int, double>> GetAdminSiteSearchInfo(SiteSearchInformation info);
    }
}

/*
 * Declares the search-index contract: per-site content text for articles, categories and products
 * is deleted, recreated or updated, queried through SearchContent, and tracked through
 * SearchContentStatus and ContentRelevancy records. The bulk members take a siteId and a
 * batchSize. The lookups that take ids packed into one string return dictionaries keyed by int, so
 * related URLs, vendors, specifications, categories, authors and sections can be fetched for many
 * items in one call. GetProductCategoriesForProducts returns exactly the dictionary type that
 * GetCategoryVendors and GetCategories accept, so its result can be passed straight to them.
 */
using System;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using System.Collections.Generic;

namespace MelraDex.Core.Services
{
    public interface ISearchService
    {

        /// <summary>
        /// Each delete in this group takes only a site id; the NonExisting variants are split by
        /// content kind, while DeleteContentTextList names no kind.
        /// </summary>
        void DeleteContentTextForGenericProductList(int siteId);
        void DeleteContentTextForNonExistingArticleList(int siteId);
        void DeleteContentTextForNonExistingCategoryList(int siteId);
        void DeleteContentTextForNonExistingProductList(int siteId);
        void DeleteContentTextList(int siteId);
        /// <summary>
        /// Recreate and UpdateModified members share the (siteId, batchSize) shape and are separate
        /// calls per content kind and relation, so refreshing several kinds means calling each one
        /// needed.
        /// </summary>
        void RecreateArticleContentText(int siteId, int batchSize);
        void RecreateCategoryContentText(int siteId, int batchSize);
        void RecreateProductContentText(int siteId, int batchSize);
        void RecreateProductSpecificationContentText(int siteId, int batchSize);
        FilteredSearchResultCollection SearchContent(int siteId, string searchFor, ContentType targetContentType, int numberOfResultsToRetrieve, GeoLocation location);
        void UpdateModifiedArticleContentText(int siteId, int batchSize);
        void UpdateModifiedArticleSectionContentText(int siteId, int batchSize);
        void UpdateModifiedCategoryContentText(int siteId, int batchSize);
        void UpdateModifiedCategoryVendorToCategoryContentText(int siteId, int batchSize);
        void UpdateModifiedProductContentText(int siteId, int batchSize);
        void UpdateModifiedProductSpecificationContentText(int siteId, int batchSize);
        void UpdateModifiedProductVendorToProductContentText(int siteId, int batchSize);
        void UpdateModifiedTagToCategoryContentText(int siteId, int batchSize);
        void UpdateModifiedTagToProductContentText(int siteId, int batchSize);
        /// <summary>
        /// Answers for a single product id, unlike the site-wide batch members around it.
        /// </summary>
        bool ShouldProductContentTextEnabled(int productId);

        /// <summary>
        /// GetContentRelevancy has four overloads, with or without a ContentType and with or
        /// without pageSize and pageIndex; the unpaged pair is declared further down.
        /// </summary>
        ContentRelevancyCollection GetContentRelevancy(int siteId, ContentType contentType, int pageSize, int pageIndex);
        ContentRelevancyCollection GetContentRelevancy(int siteId, int pageSize, int pageIndex);
        void DeleteContentRelevancyBySiteId(int siteId);
        void DeleteContentRelevancyBySiteIdContentTypeId(int siteId, ContentType contentType);

        /// <summary>
        /// A SearchContentStatus can be read either by its own id or by the triple of site,
        /// ContentType and content id.
        /// </summary>
        void SaveSearchContentStatus(SearchContentStatus searchContentStatus);
        SearchContentStatus GetSearchContentStatus(int siteId, ContentType contentType, int contentId);
        SearchContentStatus GetSearchContentStatus(int id);
        void DeleteSearchContentStatus(int siteId, ContentType contentType, int contentId);
        void DeleteSearchContentStatuses(int siteId);
        /// <summary>
        /// Takes a bare int, and its name does not say which kind of record it removes.
        /// </summary>
        void DeleteById(int id);

        ContentRelevancyCollection GetContentRelevancy(int siteId, ContentType contentType);
        ContentRelevancyCollection GetContentRelevancy(int siteId);
        void SaveContentRelevancy(ContentRelevancy contentRelevancy);

        /// <summary>
        /// Ids are passed packed into one string rather than as a collection, and each result is a
        /// dictionary keyed by int.
        /// </summary>
        Dictionary<int, FixedUrl> GetFixedUrlsOfProducts(string productIds);

        Dictionary<int, VendorCollection> GetVendorsOfProducts(string productIds);
        Dictionary<int, SpecificationCollection> GetSpecificationsOfProducts(string productIds);
        Dictionary<int, SearchOptionCollection> GetSearchOptionsOfProducts(string productIds);
        Dictionary<int, SearchOptionCollection> GetSearchEnabledOptionsOfProducts(string productIds);

        /// <summary>
        /// Takes the dictionary that GetProductCategoriesForProducts returns, as does GetCategories
        /// below.
        /// </summary>
        Dictionary<int, VendorCollection> GetCategoryVendors(Dictionary<int, ProductCategoryCollection> productToCategories);
        Dictionary<int, Category> GetCategories(Dictionary<int, ProductCategoryCollection> productToCategories);
        Dictionary<int, ProductCategoryCollection> GetProductCategoriesForProducts(string productIds);

        Dictionary<int, FixedUrl> GetFixedUrlsOfArticles(string articleIds);
        Dictionary<int, ArticleType> GetArticleTypesOfArticles(string articleIds);
        Dictionary<int, ArticleCustomPropertyCollection> GetCustomPropertiesOfArticles(string articleIds);
        Dictionary<int, ArticleSectionCollection> GetArticleSectionsOfArticles(string articleIds);
        /// <summary>
        /// These six return a batch of products for a site, split by which related data changed:
        /// product, category, vendors, category vendors, specification or search option.
        /// </summary>
        ProductCollection GetIndexedProductsWithModifiedProduct(int siteId, int batchSize);
        ProductCollection GetIndexedProductsWithModifiedCategory(int siteId, int batchSize);
        ProductCollection GetIndexedProductsWithModifiedVendors(int siteId, int batchSize);
        ProductCollection GetIndexedProductsWithModifiedCategoryVendors(int siteId, int batchSize);
        ProductCollection GetIndexedProductsWithModifiedSpecification(int siteId, int batchSize);
        ProductCollection GetIndexedProductsWithModifiedSearchOption(int siteId, int batchSize);

        Dictionary<int, FixedUrl> GetFixedUrlsOfCategories(string categoryIds);

        Dictionary<int, AuthorCollection> GetArticleAuthors(string articleIds);
        Dictionary<int, VendorCollection> GetArticleVendors(string articleIds);

        /// <summary>
        /// Takes no site id, unlike DeleteSearchContentStatuses, so nothing in the signature limits
        /// its scope to one site.
        /// </summary>
        void TruncateSearchContentStatus();
        /// <summary>
        /// Adds a batchSize and a ContentType to the site-scoped delete above.
        /// </summary>
        void DeleteSearchContentStatusesBatchWise(int siteId, int batchSize, ContentType contentType);

        SearchContentStatusCollection GetDeletedOrDisabledArticleSearchContents(int siteId, int batchSize);
        SearchContentStatusCollection GetDeletedOrDisabledVendorSearchContents(int siteId, int batchSize);
        /// <summary>
        /// The only member of this interface that takes a DateTime; the article and vendor variants
        /// above take just site and batch size.
        /// </summary>
        SearchContentStatusCollection GetDeletedOrDisabledProductSearchContents(int siteId, int batchSize, DateTime lastSuccessfulRunDate);
        /// <summary>
        /// The two UnIndexed updates return an int, whereas every UpdateModified member returns
        /// nothing.
        /// </summary>
        int UpdateSearchContentStatusUnIndexedDisabledProducts(int siteId, int batchSize);
        int UpdateSearchContentStatusUnIndexedDisabledArticles(int siteId, int batchSize);
    }
}

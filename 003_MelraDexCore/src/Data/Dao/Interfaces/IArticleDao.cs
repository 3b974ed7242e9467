/*
 * Declares article data access on top of IDao<Article>. It covers many GetArticles overloads with
 * site, type, date, author, paging and sort filters, lookups by id strings, search and random
 * selection, search-index and cross-site batches, review lists, and the archive and restore steps.
 * Several members carry NoCache, CacheTimeOut or ClearCache attributes, whose effect lies in the
 * caching layer. Every id list is passed in as a single string.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.UI.Articles;
using MelraDex.Core.Data.Dto.Sync.ArticleSync;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IArticleDao : IDao<Article>
    {
        /// <summary>
        /// The GetArticles overloads differ by filter set; five of the eight take
        /// isArticleTemplate, so callers must choose between templates and ordinary articles.
        /// </summary>
        ArticleCollection GetArticles(int siteId, bool isArticleTemplate);

        ArticleCollection GetArticles(int siteId, int articleTypeId, bool isArticleTemplate);

        ArticleCollection GetArticles(int siteId,
            string sortBy, int? startIndex, int? endIndex, bool isArticleTemplate, int featuredLevel, string articleTypeIds);

        /// <summary>
        /// Has the widest filter set: articleTypeId, start and end dates, featuredLevel, authorId,
        /// enabled and publishedOnly are nullable, while pageStart, pageEnd and deleted must be
        /// given.
        /// </summary>
        ArticleCollection GetArticles(int siteId,
            int? articleTypeId, bool isArticleTemplate, string title,
            DateTime? startDate, DateTime? endDate,
            int? featuredLevel, int? authorId, int pageStart, int pageEnd, 
            bool? enabled, bool? publishedOnly,
            string sortBy, string sortOrder, bool deleted);

        ArticleCollection GetArticles(int siteId, int articleTypeId, int startRowIndex, int endRowIndex);

        ArticleCollection GetContentArticlesByContentIdsFeaturedLevelsArticleTypes(
            ContentType contentType, string contentIds, int featuredLevels, string articleTypes, bool isArticleTemplate);

        ArticleCollection GetArticleByAuthorId(string authorIds, bool isArticleTemplate);

        ArticleCollection GetArticlesBySiteIdLikeArticleName(int siteId, string value, bool? isEnabled, int selectLimit, bool? isTemplateArticle, int? articleTypeId, bool? publishedOnly, int? vendorId);

        Article GetArticleTemplate(int articleTypeId);

        /// <summary>
        /// NoCache is set here, on GetArticlesWithModifiedSections and on the randomized
        /// related-articles query, unlike most lookups in this interface.
        /// </summary>
        [NoCache]
        ArticleCollection GetModifiedArticles(int siteId, int batchSize, bool isTemplate);

        [NoCache]
        ArticleCollection GetArticlesWithModifiedSections(int siteId, int batchSize, bool isTemplate);

        ArticleCollection GetArticles(int siteId, int batchSize, int startRowIndex,
            bool isArticleTemplate, bool contentBased);

        /// <summary>
        /// Deletes by site id; ClearCache(false) is also on RemoveArchivedArticleAndRelations and
        /// RestoreArchivedArticle.
        /// </summary>
        [ClearCache(false)]
        void DeleteArticle(int siteId);

        ArticleCollection GetArticles(
            int articleTypeId, int contentTypeId, int contentId);

        ArticleCollection GetFilteredArticles(int siteId, string search, int numberOfItems);

        ListArticleInformationCollection GetArticleCollection(ArticleListQueryParameter parameter);

        /// <summary>
        /// CacheTimeOut(20) is the only explicit timeout in this interface, and its unit is set by
        /// the caching layer.
        /// </summary>
        [CacheTimeOut(20)]
        ListArticleInformationCollection GetRandomizedArticleCollection(ArticleListQueryParameter parameter);

        ArticleCollection GetUnindexedArticles(int siteId, int batchSize);

        ArticleCollection GetRecentlyModifiedIndexedArticles(int siteId, int batchSize);

        ArticleCollection GetArticlesByVendorIdArticleType(int vendorId, int siteId, int articleTypeId);

        ArticleCollection GetCrossSiteArticles(int siteId, int targetSiteId, int startIndex, int endIndex);

        ArticleCollection GetVendorAssociatedArticles(int siteId, int startIndex, int endIndex, int vendorId);

        ArticleCollection GetCrossSiteArticles(int siteId, int targetSiteId, string searchText, int numberOfArticles);

        ArticleCollection GetUnindexedArticlesWithPaging(int siteId, int startIndex, int endIndex);

        ArticleCollection GetUnindexedCrossPostedArticlesWithPaging(int siteId, int startIndex, int endIndex);

        Article GetArticleLocalized(int articleId, GeoLocation geoLocation);

        /// <summary>
        /// Takes both a content type and an associated content type with their own site ids, plus
        /// max and min random numbers and a count of articles.
        /// </summary>
        [NoCache]
        ArticleCollection GetRandomizedRealtedArticleCollection(int contentId, ContentType contentType,
                                    ContentType associatedContentType, int maxRandomNumber, int minRandomNumber, 
                                    int siteId, int associatedSiteId, int numberOfArticles);

        ArticleCollection GetIndexedArticlesWithModifiedVendor(int siteId, int batchSize);

        ArticleCollection GetArticlesToIndexInSearchProvider(int siteId, int batchSize);

        /// <summary>
        /// Unlike the other batch readers for the search index, it also takes a startTime.
        /// </summary>
        ArticleCollection GetCrossPostedArticlesToIndexInSearchProvider(int siteId, int batchSize, DateTime startTime);

        /// <summary>
        /// Returns an int rather than void, as does UpdateSearchContentModifiedArticlesByProduct;
        /// both take a batch size.
        /// </summary>
        int UpdateSearchContentModifiedArticlesByVendor(int vendorId, int batchSize);

        int UpdateSearchContentModifiedArticlesByProduct(int productId, int batchSize);

        void SaveArticleAfterIndexingSearchData(int articleId);

        ArticleCollection SearchArticleContent(string siteIds, string searchText, int databaseResults, GeoLocation location
                                                , string articleTypeIds);

        /// <summary>
        /// The same ReviewListQueryParameter can yield an id string, a count or an int-to-list
        /// dictionary, and GetArticlesByArticleIdList loads articles from such an id string.
        /// </summary>
        string GetReviewIdList(ReviewListQueryParameter parameter);

        ArticleCollection GetArticlesByArticleIdList(string articleIdList);

        int GetReviewListCount(ReviewListQueryParameter parameter);

        ArticleCollection GetArticlesByArticleTemplateId(int articleTemplateId);

        ArticleCollection GetArticlesByArticleTemplateAndSearchOptions(int articleTemplateId, string searchOptionIds, bool showUnpublishedArticles, int categoryId);

        /// <summary>
        /// articleId defaults to null, the only defaulted parameter in this interface.
        /// </summary>
        ArticleCollection GetArticles(
                    int siteId, string sortBy, int? startIndex, int? endIndex, string articleTypeIds,
                    DateTime? startDate, DateTime? endDate, string title, int? authorId, int? articleId = null);

        Dictionary<int, List<int>> GetReviewIdProductList(ReviewListQueryParameter parameter);

        FeaturedVendorArticleInformationCollection GetFeaturedVendorArticles(int siteId, int startIndex, int endIndex, string articleTypeIds);

        ArticleCollection GetProductReviewsByProductId(int productId, int startIndex, int endIndex, int siteId);

        Dictionary<int, int?> GetArticleViews(string articleIds, ContentPageViewSummaryType viewType);

        ArticleCollection GetArticlesForSiteWithPaging(int siteId, int pageStart, int pageEnd);

        /// <summary>
        /// Opens the archiving members: this one takes lastRunDate, GetArchivingArticleIdsList
        /// pages ids after lastProcessedArticleId with articleLimit, and
        /// GetArticleHierarchyForArchiveService returns an ArticleSyncDto.
        /// </summary>
        void UpdateArchivedByArtcle(DateTime lastRunDate);

        List<int> GetArchivingArticleIdsList(int lastProcessedArticleId, int articleLimit);

        [ClearCache(false)]
        void RemoveArchivedArticleAndRelations(int articleId);

        ArticleSyncDto GetArticleHierarchyForArchiveService(int articleId);

        [ClearCache(false)]
        void RestoreArchivedArticle(Article article);

        void ResetNonArchivableArticles();

        ArticleCollection GetArticlesByArticleIds(string articleIds);

        void UpdateArticleArchiveStatus(int articleId);

        ArticleCollection GetArticlesByArticleTypeAndSearchOptions(int number, int articleId, string articleTypeIds,
            string searchoptionIds, int siteId, bool allArticles);
    }
}

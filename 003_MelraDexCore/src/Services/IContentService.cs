using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities.Settings;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Implementations;
using ArticleListQueryParameter = MelraDex.Core.Web.UI.Articles.ArticleListQueryParameter;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// The IContentService interface.
    /// </summary>
    public interface IContentService
    {
        #region DeleteContentToContent Method
        /// <summary>
        /// Removes content-to-content links for an entire site. The overloads below narrow this to
        /// one content item or to a single link id.
        /// </summary>
        void DeleteContentToContent(int siteId);
        #endregion

        #region DeleteContentToContent Method
        /// <summary>
        /// Narrows the site-wide delete to links involving one content item, identified by its
        /// content type and content id.
        /// </summary>
        void DeleteContentToContent(int siteId, ContentType contentType, int contentId);
        #endregion

        #region DeleteContentToContentById Method
        /// <summary>
        /// Removes exactly one link by its own key, regardless of site or content.
        /// </summary>
        void DeleteContentToContentById(int contentToContentId);
        #endregion

        /// <summary>
        /// The GetContentAssociations method returns the collection of fixed navigation urls that satisfy the specified criteria.
        /// </summary>
        /// <param name="contentType">Content Type id of the content</param>
        /// <param name="associatedContentType">Associated Content type (Associated ContentType id to be matched)</param>
        /// <returns>ContentToContentCollection</returns>
        ContentToContentCollection GetContentAssociations(ContentType? contentType, ContentType associatedContentType, int? associatedContentId, int siteId);

        /// <summary>
        /// The GetContentName method retrieves a content's name
        /// </summary>
        /// <param name="contentType">Content type</param>
        /// <param name="contentId">Content key</param>
        /// <returns>String</returns>
        string GetContentName(ContentType contentType, int contentId);

        /// <summary>
        /// The GetContentToContent method retrieves the ContentToContent that corresponds to the specified key.
        /// </summary>
        /// <param name="contentToContentId">Content to content key that is to be matched.</param>
        /// <returns>ContentToContent.</returns>
        ContentToContent GetContentToContent(int contentToContentId);

        /// <summary>
        /// The GetContentToContentByContentTypes method returns the specified content to content pair based on the specified criteria.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">Content Type id</param>
        /// <param name="associatedContentType">Content Type id of the content associated to the specified contentId</param>
        /// <param name="contentId">Content Id to be matched</param>
        /// <returns>Content to content.</returns>
        ContentToContentCollection GetContentToContentByContentTypes(int siteId, ContentType contentType, ContentType? associatedContentType, int? contentId, int? associatedContentId, int pageNumber, int pageSize);

        /// <summary>
        /// The GetContentToContentByContentTypes method returns the specified content to content pair based on the specified criteria.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">Content Type id</param>
        /// <param name="associatedContentType">Content Type id of the content associated to the specified contentId</param>
        /// <param name="contentId">Content Id to be matched</param>
        /// <returns>Content to content.</returns>
        ContentToContentCollection GetContentToContentByContentTypes(int siteId, ContentType contentType, ContentType? associatedContentType, int? contentId);

        /// <summary>
        /// The GetContentToContentByContentTypesAssociatedContentId method returns the specified fixed navigation url based on the specified criteria.
        /// </summary>
        /// <param name="contentType">The content type.</param>
        /// <param name="associatedContentType">The associated content type.</param>
        /// <param name="associatedContentId">The associated content id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>ContentToContentCollection.</returns>
        ContentToContentCollection GetContentToContentByContentTypesAssociatedContentId(ContentType? contentType, ContentType associatedContentType, int? associatedContentId, int? siteId);

        /// <summary>
        /// The GetContentToContentCollection method returns the collection of content to content pairs for the specified criteria.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The contentIds paramater consists of a comma-delimited string. This string represents a list of contentIds that need to be mached.
        /// </para>
        /// </remarks>
        /// <param name="associatedContentType">Content Type id of the content associated to the specified content type</param>
        /// <param name="contentType">Content Type </param>
        /// <param name="contentIds">Content IDs to be matched</param>
        /// <returns>Content to content collection.</returns>
        ContentToContentCollection GetContentToContentCollection(ContentType associatedContentType, ContentType contentType, string contentIds, int siteId);

        /// <summary>
        /// The GetContentToContentCollection method returns the collection of content to content pairs for the specified criteria.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The contentIds paramater consists of a comma-delimited string. This string represents a list of contentIds that need to be mached.
        /// </para>
        /// </remarks>
        /// <param name="contentType">Content Type id</param>
        /// <param name="contentId">Content Id to be matched</param>
        /// <param name="associatedContentType">Content Type id of the content associated to the specified content type</param>
        /// <param name="associatedContentIds">Associated Content IDs to be matched</param>
        /// <returns>Content to content collection.</returns>
        ContentToContentCollection GetContentToContentCollection(ContentType contentType, int contentId, ContentType associatedContentType, string associatedContentIds, int siteId);

        /// <summary>
        /// The GetContentToContentInformationCollection method returns the collection of content to content pairs for the specified criteria.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The contentIds paramater consists of a comma-delimited string. This string represents a list of contentIds that need to be mached.
        /// </para>
        /// </remarks>
        /// <param name="associatedContentType">Content Type id of the content associated to the specified content type</param>
        /// <param name="contentType">Content Type </param>
        /// <param name="contentIds">Content IDs to be matched</param>
        /// <returns>Content to content collection.</returns>
        ContentToContentInformationCollection GetContentToContentInformationCollection(ContentType associatedContentType, ContentType contentType, string contentIds, int? siteId);

        /// <summary>
        /// Retrieves the [ContentToContent] setting by contentToContentId and settingName
        /// </summary>
        /// <typeparam name="T">the expected type</typeparam>
        /// <param name="contentToContentId">the role setting id</param>
        /// <param name="settingName">required param for the specified search criteria</param>
        /// <returns>the expected type</returns>
        T GetContentToContentSetting<T>(int contentToContentId, string settingName);

        /// <summary>
        /// Retrieves the [ContentToContent] setting by  contentToContentId and settingName
        /// </summary>
        /// <param name="contentToContentId">the role setting id</param>
        /// <param name="settingName">required param for the specified search criteria</param>
        /// <returns>an instance of ContentToContentSetting entity</returns>
        ContentToContentSetting GetContentToContentSetting(int contentToContentId, string settingName);

        ///<summary>
        /// The GetFile method retrieves the specified file corresponding to the fileName name.
        /// </summary>
        /// <param name="fileName">The unique file Name.</param>
        /// <param name="siteId"> The site Id.</param>
        /// <returns>File</returns>
        File GetFile(string fileName, int siteId);
     
        /// <summary>
        /// The RemoveDefaultCategoryForArticles methods marks is_deleted = true for the record indicating that it is no longer in use.
        /// </summary>
        /// <param name="contentToContentId">Content to Content ID to be deleted</param>
        /// <param name="settingName">The setting with that name that is to be deleted</param>
        void RemoveDefaultCategoryForArticles(int contentToContentId, string settingName);

        /// <summary>
        /// The SaveContentToContent method saves the content to content pair.
        /// </summary>
        /// <param name="contentToContent">Content To content entity that has to be saved.</param>
        void SaveContentToContent(ContentToContent contentToContent);

        /// <summary>
        /// The SaveContentToContentSetting method saves the content to content settings for the corresponding contentToContentId.
        /// </summary>
        /// <param name="contentToContentSetting">The content to content setting.</param>
        void SaveContentToContentSetting(ContentToContentSetting contentToContentSetting);

        #region GetAssociatedContentSiteId Method
        /// <summary>
        /// Resolves which site owns an associated content item. Both the content type and the
        /// content id are needed, because ids are only unique within a content type.
        /// </summary>
        int GetAssociatedContentSiteId(ContentType associatedContentType, int associatedContentId);
        #endregion

        #region ValidateContentTypeAndContent
        /// <summary>
        /// Returns whether the content id exists for the given content type. It is meant as a check
        /// before creating links.
        /// </summary>
        bool ValidateContentTypeAndContent(ContentType contentType, int contentId);
        #endregion

        #region GetNoOfContentPageView
        /// <summary>
        /// gets the no of clicks on the page
        /// </summary>
        /// <param name="contentType">The ContentType for which the clicks are being measured</param>
        /// <param name="contentId">The Content id for which the clicks are being measured</param>
        /// <returns></returns>
        int GetContentViewSummary(ContentType contentType, int contentId, ContentPageViewSummaryType summaryType);
        #endregion

        #region GetContentArticleCountCollection

        
        /// <summary>
        /// Per-content article counts for an article list. A null siteId is allowed by the
        /// signature, and the filters come in through the parameter object.
        /// </summary>
        ContentArticleCountCollection GetContentArticleCountCollectionForArticleList(ContentType associatedContentType, int? siteId, ArticleListQueryParameter parameter);

        #endregion

        #region GetContentToContentAssociationForContentType
        /// <summary>
        /// Paged lookup of the associations for one content item. Paging is expressed as pageNumber
        /// and pageSize, not as start and end indexes.
        /// </summary>
        ContentToContentCollection GetContentToContentAssociationByContentTypeContentId(ContentType contentType, int contentId, int pageNumber, int pageSize);
        #endregion
        #region GetContentToContentCollectionByVendorIds
        /// <summary>
        /// Vendor ids come as a single string. Sibling methods document their id strings as
        /// comma-delimited.
        /// </summary>
        ContentToContentCollection GetContentToContentCollectionByVendorIds(string vendorIds, int siteId);
        #endregion

        #region GetAssociatedContentToContentCollectionByVendorIds
        /// <summary>
        /// Same input as GetContentToContentCollectionByVendorIds, but it matches vendors on the
        /// associated side of the link.
        /// </summary>
        ContentToContentCollection GetAssociatedContentToContentCollectionByVendorIds(string vendorIds, int siteId);
        #endregion

        #region GetContentNameAndSiteId
        /// <summary>
        /// Get the Site Id and Content name to be added to the MetaDescription of the Submit ICN Items Popup page
        /// </summary>
        /// <param name="contentType">ContentType</param>
        /// <param name="contentId">Content Id</param>
        /// <returns>Name and SiteId</returns>
        IDictionary<string, int> GetContentNameAndSiteId(ContentType contentType, int contentId);
        #endregion

        #region Added for ContentToContentAuto Table

        #region SaveContentToContentAuto
        /// <summary>
        /// Saves an automatically generated association, held in a table separate from the manually
        /// saved ContentToContent links.
        /// </summary>
        void SaveContentToContentAuto(ContentToContentAuto contentToContentAuto);
        #endregion

        #region GenerateArticletoArticleAssociation
        /// <summary>
        /// Updates the article to article association score.
        /// </summary>
        /// <returns>ContentToContentAutoCollection</returns>
        ContentToContentAutoCollection GenerateArticletoArticleAssociation(int articleId, int targetedArticleTypeId, int score);
        #endregion

        #region GetContentToContentAuto
        /// <summary>
        /// The lookup needs all five keys: the site, both content ids and both content types.
        /// </summary>
        ContentToContentAuto GetContentToContentAuto(int siteId, int contentId, int associateContentId, ContentType contentType, ContentType associateContentType);
        #endregion

        #endregion

        #region GetContentToContent
        /// <summary>
        /// The GetContentToContent method retrieves the ContentToContent that corresponds to the specified criteria.
        /// </summary>
        /// <returns>ContentToContent.</returns>
        ContentToContent GetContentToContent(ContentType contentType, int contentId, ContentType associatedContentType, int associatedContentId, int siteId);
        #endregion

        #region Content metadata
        /// <summary>
        /// Product metadata depends on the category and page context as well as the product, so the
        /// same product can yield different metadata.
        /// </summary>
        ContentMetadata GetProductMetadata(int productId, int categoryId, int pageId);

        /// <summary>
        /// Builds a product meta description that includes the catalog number, in the context of
        /// one category.
        /// </summary>
        string GetProductMetaDescriptionWithCatalogNumber(int productId, int categoryId);

        #endregion

        #region Content Parameter GetContentParametersByContentTypeParameterTypeContentIds
        /// <summary>
        /// Content ids come as one delimited string. The parameter type is a string, not an enum.
        /// </summary>
        ContentParameterCollection GetContentParametersByContentTypeParameterTypeContentIds(ContentType contentType, string contentParameterType, string contentIds);
        #endregion

        #region Content View Summary

        /// <summary>
        /// Returns a pair of page-view id bounds for the date range on one site. The summary
        /// updates below take these values as their min and max ids.
        /// </summary>
        Tuple<int, int> GetContentPageViewBoundries(int siteId, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Reads view counts between the two page-view ids from GetContentPageViewBoundries, in
        /// batches of batchSize.
        /// </summary>
        ContentPageViewCountCollection GetContentPageViewCount(int siteId, Int32 minContentPageViewId, Int32 maxContentPageViewId, int batchSize);
        /// <summary>
        /// Applies the counts in the id range to the summary of the given type. It returns an int
        /// count.
        /// </summary>
        int UpdateContentViewSummaryList(int siteId, int minContentPageViewId, int maxContentPageViewId, ContentPageViewSummaryType summaryType, int batchSize);
        /// <summary>
        /// All-time variant of UpdateContentViewSummaryList, so it takes no summary type.
        /// </summary>
        int UpdateAllTimeContentViewSummaryList(int siteId, int minContentPageViewId, int maxContentPageViewId, int batchSize);

        /// <summary>
        /// Returns the most recent summary of the given type for the site. Use it to decide where
        /// the next id range should start.
        /// </summary>
        ContentPageViewSummary GetLastUpdatedContentViewSummary(int siteId, ContentPageViewSummaryType summaryType);

        #endregion
    }


}

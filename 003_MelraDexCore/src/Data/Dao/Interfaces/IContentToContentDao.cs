using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.UI.Articles;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Dao.Implementations;
namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentToContent" /> objects.
    /// </summary>
    public interface IContentToContentDao : IDao<ContentToContent>
    {
        /// <summary>
        /// Gets the content to content for given content and associated content.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        /// <param name="contentType">Type of content.</param>
        /// <param name="associatedContentType">Type of associated content.</param>
        /// <param name="contentId">Id of content to be associated.</param>
        /// <returns>The content to content for given content and associated content.</returns>
        ContentToContentCollection GetContentToContentByContentTypes(int siteId, ContentType contentType, ContentType? associatedContentType, int? contentId);

        /// <summary>
        /// Paged variant of the overload above that also filters by associated content id; a null
        /// type or id means that filter is left out, and pageStart and pageEnd bound the rows
        /// returned.
        /// </summary>
        ContentToContentCollection GetContentToContentByContentTypes(int siteId, ContentType contentType, ContentType? associatedContentType, int? contentId, int? associatedContentId, int pageStart, int pageEnd);

        /// <summary>
        /// Gets articles for which content is associated.
        /// </summary>
        /// <param name="contentType">The content type.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="pageStart">The start index for the result.</param>
        /// <param name="pageEnd">The end index for the result.</param>
        /// <returns>Articles for which content is associated.</returns>
        ContentToContentCollection GetContentAssociations(ContentType contentType, int contentId, int pageStart, int pageEnd);

        /// <summary>
        /// Deletes retrieved Content To Content Collection.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        [ClearCache(false)]
        void DeleteContentToContent(int siteId);

        /// <summary>
        /// Gets the content to content by content types associated content id.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="associatedContentType">Type of the associated content.</param>
        /// <param name="associatedContentId">The associated content id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>The content to content by content types associated content id.</returns>
        ContentToContentCollection GetContentToContentByContentTypesAssociatedContentId(ContentType? contentType, ContentType associatedContentType, int? associatedContentId, int? siteId);

        /// <summary>
        /// Gets the content to content by associated content type id content id.
        /// </summary>
        /// <param name="associatedContentTypeId">The associated content type id.</param>
        /// <param name="contentTypeId">The type of the content id.</param>
        /// <param name="contentIds">The content ids.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>The content to content by associated content type id content id.</returns>
        ContentToContentCollection GetContentToContentByAssociatedContentTypeIdContentId(int associatedContentTypeId, int contentTypeId, string contentIds, int siteId);
        
        /// <summary>
        /// Deletes the content to content.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">The content identifier type.</param>
        /// <param name="contentId">The content identifier id.</param>
        [ClearCache(false)]
        void DeleteContentToContent(int siteId, ContentType contentType, int contentId);
        
        /// <summary>
        /// Gets the content to content collection for specific criteria. Example: to get all products associated with glasses category
        /// </summary>
        /// <param name="contentType">The content type identifier.</param>
        /// <param name="contentId">The content identifier.</param>
        /// <param name="associatedContentType">Type of the associated content.</param>
        /// <param name="associatedContentIds">The associated content id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>Collection of content to content objects.</returns>
        ContentToContentCollection GetContentToContentCollection(ContentType contentType, int contentId, ContentType associatedContentType, string associatedContentIds, int siteId);

        /// <summary>
        /// Gets the content to content by associated content type id content id.
        /// </summary>
        /// <param name="associatedContentTypeId">The associated content type id.</param>
        /// <param name="contentTypeId">The type of the content id.</param>
        /// <param name="contentIds">The content ids.</param>
        /// <returns>The content to content by associated content type id content id.</returns>
        ContentToContentCollection GetContentToContentByAssociatedContentTypeIdContentId(int associatedContentTypeId, int contentTypeId, string contentIds);

        /// <summary>
        /// Counts associated articles per content of the given associated type for an article list;
        /// a null siteId leaves the site filter out, and the other filters come from parameter.
        /// </summary>
        ContentArticleCountCollection GetContentArticleCountCollectionForArticleList(ContentType associatedContentType, int? siteId, ArticleListQueryParameter parameter);

        /// <summary>
        /// Gets the default article association of a category; a category without one returns no
        /// entity.
        /// </summary>
        ContentToContent GetDefaultArticleToCategory(int categoryId);

        /// <summary>
        /// Gets associations for content of the vendors in the delimited id string within one site.
        /// </summary>
        ContentToContentCollection GetContentToContentByVendorIds(string vendorIds, int siteId);

        /// <summary>
        /// Gets the associations where the vendors' content, given as a delimited id string, is the
        /// associated side, within one site.
        /// </summary>
        ContentToContentCollection GetAssociatedContentToContentByVendorIds(string vendorIds, int siteId);

        /// <summary>
        /// Gets up to contentCount associations for the article on the site, narrowed by
        /// geoLocation.
        /// </summary>
        ContentToContentCollection GetContentToContentAssociatedToProduct(int siteId, int articleId, int contentCount, GeoLocation geoLocation);

        /// <summary>
        /// Gets vendor associations of one content item, one page at a time between pageStart and
        /// pageEnd.
        /// </summary>
        VendorToContentAssociationCollection GetVendorContentAssociations(ContentType contentType, int contentId, int pageStart, int pageEnd);

        /// <summary>
        /// Associates every product of a vendor with an article, processing batchSize products per
        /// step, so large vendors are not written in one statement.
        /// </summary>
        void AssociateVendorAllProductsToArticle(ContentToContent contentToContent, int batchSize);

        /// <summary>
        /// Restores a previously deleted association from the given entity rather than inserting a
        /// new one.
        /// </summary>
        void RestoreContentToContent(ContentToContent contentToContent);
    }
}

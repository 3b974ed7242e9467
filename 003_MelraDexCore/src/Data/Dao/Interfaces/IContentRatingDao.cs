using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentRating" /> objects.
    /// </summary>
    public interface IContentRatingDao : IDao<ContentRating>
    {
        /// <summary>
        /// Gets the content rating for a specific content.
        /// </summary>
        /// <param name="siteId">The site id for the rating.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <returns>The content rating for a specific content.</returns>
        ContentRating GetContentRating(int siteId, ContentType contentType, int contentId);

        /// <summary>
        /// Gets the number of product content ratings for the site.
        /// </summary>
        /// <param name="siteId">The site id for which product content ratings are being counted.</param>
        /// <returns>The number of product content ratings for the site.</returns>
        int GetProductContentRatingCount(int? siteId);

        /// <summary>
        /// Gets the content ratings of the specific content
        /// </summary>
        /// <param name="siteId">SiteId of the website</param>
        /// <param name="contentType">Type of the content like Product, Article etc.</param>
        /// <param name="contentIds">Ids of the content</param>
        /// <returns>Content rating of the specific content</returns>
        ContentRatingCollection GetContentRatings(int siteId, ContentType contentType, string contentIds);

        /// <summary>
        /// Gets the content rating for a specific content type and content Id list.
        /// </summary>
        /// <param name="contentIdList">The content id list.</param>
        /// <param name="contentTypeId">The content type id</param>
        /// <returns>The content rating for a specific content type and content Id list.</returns>
        ContentRatingCollection GetContentRatingByContentTypeContentIdList(string contentIdList, int contentTypeId);

        /// <summary>
        /// Deletes all the contentRating where content id not exists in content ids list
        /// </summary>
        /// <param name="contentType">Content Type for which to delete the content rating</param>
        /// <param name="contentIds">Content Id list is already exists</param>
        /// <param name="siteId">Site Id</param>
        void DeleteContentRatingsWithoutContentIds(ContentType contentType, string contentIds, int? siteId);

        /// <summary>
        /// Deletes the content ratings for a specific site.
        /// </summary>
        /// <param name="siteId">The site id for which content ratings are to be deleted.</param>
        void DeleteContentRatingsBySiteId(int siteId);
    }
}

using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentRelevancy" /> objects.
    /// </summary>
    public interface IContentRelevancyDao : IDao<ContentRelevancy>
    {
        /// <summary>
        /// Gets a list of content relevancy according to site id and content type
        /// </summary>
        /// <param name="siteId">The id of the site</param>
        /// <param name="contentType">The type of the content</param>
        /// <param name="pageSize">The number of records on current page</param>
        /// <param name="pageIndex">The index of current page</param>
        /// <returns>A list of content relevancy according to site id and content type</returns>
        ContentRelevancyCollection GetContentRelevancy(int siteId, ContentType contentType, int pageSize, int pageIndex);

        /// <summary>
        /// Deletes content relevancy for a particular site.
        /// </summary>
        /// <param name="siteId">The id of the site for which relevancy records are to be deleted.</param>
        [ClearCache(false)]
        void DeleteContentRelevancyBySiteId(int siteId);

        /// <summary>
        /// Deletes content relevancy records for a particular site.
        /// </summary>
        /// <param name="siteId">The id of the site for which relevancy records are to be deleted.</param>
        /// <param name="contentType">The type of the content for relevancy records are to be deleted.</param>
        [ClearCache(false)]
        void DeleteContentRelevancyBySiteIdContentTypeId(int siteId, ContentType contentType);

        /// <summary>
        /// Gets the list of all most releavent modules for particular site and given page numbers.
        /// </summary>
        /// <param name="siteId">The id of the site for which relevant records are to be retrieved.</param>
        /// <param name="pageSize">The index of the page to start retrieving records.</param>
        /// <param name="pageIndex">The index of the page to stop retrieving records.</param>
        /// <returns>The list of all most releavent modules for particular site and given page numbers.</returns>
        ContentRelevancyCollection GetContentRelevancy(int siteId, int pageSize, int pageIndex);

        /// <summary>
        /// Gets the list of all most releavent modules for particular site and content type.
        /// </summary>
        /// <param name="siteId">The id of the site for which relevant records are to be retrieved.</param>
        /// <param name="contentType">The type of the content</param>
        /// <returns>The list of all most releavent modules for particular site and content type.</returns>
        ContentRelevancyCollection GetContentRelevancy(int siteId, ContentType contentType);

        /// <summary>
        /// Gets the list of content relevancies for a particular site.
        /// </summary>
        /// <param name="siteId">The id of the site for which relevancies are to be retrieved.</param>
        /// <returns>The list of content relevancies for a particular site.</returns>
        ContentRelevancyCollection GetContentRelevancy(int siteId);

        /// <summary>
        /// Performs a fuzzy search for a particular site, content type and string across all content relevancies.
        /// </summary>
        /// <param name="siteId">The id of the site for which search is to be performed.</param>
        /// <param name="contentType">The content type for the search query.</param>
        /// <param name="searchText">The text to be searched in the content.</param>
        /// <param name="pageSize">The total records to be retrieved per page.</param>
        /// <param name="pageIndex">The page index for search results.</param>
        /// <returns>The list of search result according to search criteria.</returns>
        ContentRelevancyCollection SearchContentRelevancy(int siteId, ContentType? contentType, string searchText, int pageSize, int pageIndex);
    }
}

using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentMetadataPage" /> objects.
    /// </summary>
    public interface IContentMetadataPageDao : IDao<Entities.ContentMetadataPage>
    {
        /// <summary>
        /// To get list of pages that are assigned to particular content type/id
        /// </summary>
        /// <param name="contentId">Article/Products id has been passed</param>
        /// <param name="contentTypeId">Get pages as per argument type</param>
        ContentMetadataPageCollection GetPageToContentMetadataByContentIdContentTypeId(int contentId, int contentTypeId);

        /// <summary>
        /// To get page details as per content
        /// </summary>
        /// <param name="pageId">has been passed</param>
        /// <param name="contentTypeId">get content type has been passed</param>
        /// <param name="contentId">get content id has been passed</param>
        /// <returns>List of pages</returns>
        Entities.ContentMetadataPage GetPageToContentMetadataByPageIdContentTypeIdContentId(int pageId, int contentTypeId, int contentId);

        /// <summary>
        /// To delete page details
        /// </summary>
        /// <param name="siteId">passing site id</param>
        /// <param name="pageId">get list of pages if any</param>
        /// <param name="contentMetadataId">and delete it</param>
        void DeleteContentMetadataPageListBySiteIdPageIdContentMetadataId(int siteId, int pageId, int contentMetadataId);

        /// <summary>
        /// Delete Site id from table
        /// </summary>
        /// <param name="siteId">taking siteid from table and deleting a site</param>
        void DeleteContentMetadataPageListBySiteId(int siteId);

        /// <summary>
        /// Get list of pages for page id in page to content metadata table
        /// </summary>
        /// <param name="pageId">passing a page id has been passed</param>
        /// <returns>List of pages</returns>
        ContentMetadataPageCollection GetPageToContentMetadataByPageId(int pageId);
    }
}

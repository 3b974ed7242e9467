using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentMetadata" /> objects.
    /// </summary>
    public interface IContentMetadataDao : IDao<Entities.ContentMetadata>
    {
        /// <summary>
        /// Deletes the list of content metadata for a particular site.
        /// </summary>
        /// <param name="siteId">The id of the site for which content metadata is to be removed.</param>
        [ClearCache]
        void DeleteContentMetadata(int siteId);

        /// <summary>
        /// Gets the content metadata for a particular content type and content id.
        /// </summary>
        /// <param name="contentTypeId">The id of the content type for which content metadata is to be retrieved.</param>
        /// <param name="contentId">The id of the content for which content metadata is to be retrieved.</param>
        /// <returns>The content metadata for a particular content type and content id.</returns>
        Entities.ContentMetadata GetContentMetadata(int contentTypeId, int contentId);

        /// <summary>
        /// Gets the list of content metadata for a particular site and start and end index.
        /// </summary>
        /// <param name="siteId">The id of the site for which content metadata is to be retrieved.</param>
        /// <param name="contentTypeId">The id of the content type for which content metadata is to be retrieved.</param>
        /// <param name="pageStart">The starting index for the records to be retrieved.</param>
        /// <param name="pageEnd">The ending index for the records to be retrieved.</param>
        /// <returns>The list of content metadata for a particular site and start and end index.</returns>
        ContentMetadataCollection GetContentMetadataCollection(int? siteId, int? contentTypeId, int pageStart, int pageEnd);

        /// <summary>
        /// Retrieves the required content metadata information from the database.
        /// </summary>
        /// <param name="siteId">The id of the site for which content metadata is to be retrieved.</param>
        /// <param name="contentTypeId">The id of the content type for which content metadata is to be retrieved.</param>
        /// <param name="pageStart">The starting index for the records to be retrieved.</param>
        /// <param name="pageEnd">The ending index for the records to be retrieved.</param>
        /// <returns>The content metadata records for the supplied site and content type.</returns>
        ContentMetadataRecordCollection GetContentMetadataInformation(int? siteId, int? contentTypeId, int pageStart, int pageEnd);
    }
}

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentSpecificationType" /> objects.
    /// </summary>
    public interface IContentSpecificationTypeDao : IDao<ContentSpecificationType>
    {
        /// <summary>
        /// Gets the list of content to specification types for a particular content type and content id.
        /// </summary>
        /// <param name="contentType">The type of the content for which list is being fetched.</param>
        /// <param name="contentId">The content id for which list is being fetched.</param>
        /// <returns>The list of content to specification types for a particular content type and content id.</returns>
        ContentSpecificationTypeCollection GetContentSpecificationTypesByContentIdContentType(ContentType contentType, int contentId);

        /// <summary>
        /// Deletes the content specification types for a particular site.
        /// </summary>
        /// <param name="siteId">The id of the site for which content specification types are to be deleted.</param>
        void DeleteContentToSpecificationBySiteId(int siteId);
    }
}

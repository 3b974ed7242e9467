using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="Entities.ContentLeadActionLocation" /> objects.
    /// </summary>
    public interface IContentLeadActionLocationDao : IDao<Entities.ContentLeadActionLocation>
    {
        /// <summary>
        /// Gets the list of content lead action locations for specified content type and content id.
        /// </summary>
        /// <param name="contentType">The type of the content.</param>
        /// <param name="contentId">The id of the content for which content lead action locations are to be retrieved.</param>
        /// <returns>The list of content lead action locations for specified content type and content id.</returns>
        ContentLeadActionLocationCollection GetLeadActionLocationCollectionByContentTypeContentId(Entities.ContentType contentType, int contentId);

        /// <summary>
        /// Gets the list of content lead action locations for specified product id.
        /// </summary>
        /// <param name="productIds">The product ids for which content lead action locations are to be retrieved.</param>
        /// <returns>The list of content lead action locations for the specified product ids.</returns>
        ContentLeadActionLocationCollection GetLeadActionLocationCollectionByProductIdList(string productIds);
    }
}

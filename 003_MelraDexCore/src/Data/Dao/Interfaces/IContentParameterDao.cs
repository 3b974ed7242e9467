using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentParameter" /> objects.
    /// </summary>
    public interface IContentParameterDao : IDao<ContentParameter>
    {
        /// <summary>
        /// Gets the list of content parameters for specific content id and content type.
        /// </summary>
        /// <param name="contentType">The content type for which parameters are to be fetched.</param>
        /// <param name="contentId">The content id for which parameters are to be fetched.</param>
        /// <returns>The list of content parameters for specific content id and content type.</returns>
        ContentParameterCollection GetContentParametersByContentIdContentType(ContentType contentType, int contentId);

        /// <summary>
        /// Gets the content parameter for specified content id, content type and parameter type.
        /// </summary>
        /// <param name="contentType">The content type of the parameter to be retrieved.</param>
        /// <param name="contentId">The content id of the parameter to be retrieved.</param>
        /// <param name="contentParameterType">The type of the parameter to be retrieved.</param> 
        /// <returns>The content parameter for specified content id, content type and parameter type.</returns>
        ContentParameter GetContentParameterByContentTypeContentIdParameterType(ContentType contentType, int contentId, string contentParameterType);
        /// <summary>
        /// Gets the parameters of one parameter type for many content items at once; contentIds is
        /// one delimited string, so a single query serves a whole list.
        /// </summary>
        ContentParameterCollection GetContentParametersByContentTypeParameterTypeContentIds(ContentType contentType, string contentParameterType, string contentIds);
    }
}

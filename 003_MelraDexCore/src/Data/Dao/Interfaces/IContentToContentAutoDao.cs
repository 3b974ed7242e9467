using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentToContentAuto" /> objects.
    /// </summary>
    public interface IContentToContentAutoDao : IDao<ContentToContentAuto>
    {
        /// <summary>
        /// Generates the article to article association.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="targetedArticleTypeId">The targeted article type id.</param>
        /// <param name="score">The score.</param>
        /// <returns>The article collection of generated associations.</returns>
        ContentToContentAutoCollection GenerateArticleToArticleAssociation(int articleId, int targetedArticleTypeId, int score);

        /// <summary>
        /// Gets the content to content.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        /// <param name="contentId">Id of the content.</param>
        /// <param name="associateContentId">Id of the associate content.</param>
        /// <param name="contentType">The content identifier.</param>
        /// <param name="associateContentType">The associate information type id.</param>
        ContentToContentAuto GetContentToContentAuto(int siteId, int contentId, int associateContentId, ContentType contentType, ContentType associateContentType);

        /// <summary>
        /// Deletes the content to content.
        /// </summary>
        /// <param name="contentId">Id of the content.</param>
        /// <param name="contentType">The identifier of the content type</param>
        /// <param name="associatedContentType">The identifier of the associate content type</param>
        void DeleteContentToContentAutoByContentId(int contentId, ContentType contentType, ContentType associatedContentType);

        void DeleteContentToContentAutoBySiteId(int siteId);
    }
}

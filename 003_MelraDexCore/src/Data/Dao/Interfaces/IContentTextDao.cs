using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentText" /> objects.
    /// </summary>
    public interface IContentTextDao : IDao<ContentText>
    {
        /// <summary>
        /// Gets the content text by content type id and content id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <returns>The content text by content type id and content id.</returns>
        ContentText GetContentTextByContentTypeIdAndContentId(int siteId, ContentType contentType, int contentId);

        /// <summary>
        /// Deleted the content text for the gets of categories excluded from the site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteContentTextForNonExistingCategoryList(int siteId);

        /// <summary>
        /// Deleted the content text for the gets of products excluded from the site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteContentTextForNonExistingProductList(int siteId);

        /// <summary>
        /// Deletes the content text list.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteContentTextList(int siteId);

        /// <summary>
        /// Deleted the content text for the gets of articles excluded from the site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteContentTextForNonExistingArticleList(int siteId);

        /// <summary>
        /// Deleted the content text for the gets of articles excluded from the site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteContentTextForGenericProductList(int siteId);
    }
}

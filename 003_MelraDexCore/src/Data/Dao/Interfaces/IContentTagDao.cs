using System;
using MelraDex.Core.Data.Entities;
namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentTag" /> objects.
    /// </summary>
    public interface IContentTagDao : IDao<ContentTag>
    {
        /// <summary>
        /// Gets the content tag.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        ContentTag GetContentTag(ContentType contentType, int contentId);

        /// <summary>
        /// Deletes the content tags.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteContentTags(int siteId);
    }
}

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating Exhibition objects; listing is available whole or paged by
    /// start and end index.
    /// </summary>
    public interface IExhibitionDao : IDao<Exhibition>
    {
        /// <summary>
        /// Gets the exhibitions by site id.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        /// <returns>Collection of exhibitions.</returns>
        ExhibitionCollection GetExhibitionsBySiteId(int siteId);

        /// <summary>
        /// Deletes the exhibitions by site id.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        void DeleteExhibitionsBySiteId(int siteId);

        /// <summary>
        /// Gets the exhibitions by site id page list.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        /// <param name="startIndex">Start index of the page.</param>
        /// <param name="endIndex">End index of the page.</param>
        /// <returns>Collection of Exhibition.</returns>
        ExhibitionCollection GetExhibitionBySiteIdPageList(int siteId, int startIndex, int endIndex);

        /// <summary>
        /// Gets the exhibitions linked to an article.
        /// </summary>
        ExhibitionCollection GetExhibitionsByArticleId(int articleId);
        /// <summary>
        /// Restores a previously deleted exhibition from the given entity rather than inserting a
        /// new one.
        /// </summary>
        void RestoreExhibition(Exhibition exhibition);
    }
}

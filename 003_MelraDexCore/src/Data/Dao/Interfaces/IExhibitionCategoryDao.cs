using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating ExhibitionCategory objects; categories belong to an
    /// exhibition, and the site-wide delete removes those of every exhibition on the site.
    /// </summary>
    public interface IExhibitionCategoryDao : IDao<ExhibitionCategory>
    {
        /// <summary>
        /// Deletes the exhibition category by site id.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        void DeleteExhibitionCategoryBySiteId(int siteId);

        /// <summary>
        /// Gets the exhibition categories by exhibition id.
        /// </summary>
        /// <param name="exhibitionId">Id of the exhibition.</param>
        /// <returns>Collection of Exhibition.</returns>
        ExhibitionCategoryCollection GetExhibitionCategoriesByExhibitionId(int exhibitionId);

        /// <summary>
        /// Gets the exhibition categories by exhibition id. 
        /// Use this method if you want only a portion of exhibition categories to be returned.
        /// </summary>
        /// <param name="exhibitionId">Id of the exhibition.</param>
        /// <param name="startIndex">Start index of the page.</param>
        /// <param name="endIndex">End index of the page.</param>
        /// <returns>Collection of Exhibition Category List.</returns>
        ExhibitionCategoryCollection GetExhibitionCategoriesByExhibitionIdPageList(int exhibitionId, int startIndex, int endIndex);
    }
}

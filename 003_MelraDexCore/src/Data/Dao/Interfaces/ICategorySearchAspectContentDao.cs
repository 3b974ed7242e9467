/*
 * Extends IDao<CategorySearchAspectContent> with a read of the contents for one search aspect,
 * plus deletes by search aspect or by site, both marked ClearCache(false).
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICategorySearchAspectContentDao : IDao<CategorySearchAspectContent>
    {
        CategorySearchAspectContentCollection GetSearchAspectContentsBySearchAspectId(int searchAspectId);

        [ClearCache(false)]
        void DeleteSearchAspectContentsBySearchAspectId(int searchAspectId);

        [ClearCache(false)]
        void DeleteSearchAspectContentsBySiteId(int siteId);
    }
}

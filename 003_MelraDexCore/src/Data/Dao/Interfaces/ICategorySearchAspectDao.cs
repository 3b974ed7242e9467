/*
 * Extends IDao<CategorySearchAspect> with a read of search aspects by category, plus deletes by
 * category or by site, both marked ClearCache(false).
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    public interface ICategorySearchAspectDao : IDao<CategorySearchAspect>
    {
        CategorySearchAspectCollection GetSearchAspectsByCategoryId(int categoryId);

        [ClearCache(false)]
        void DeleteSearchAspectsByCategoryId(int categoryId);

        [ClearCache(false)]
        void DeleteSearchAspectsBySiteId(int siteId);
    }
}

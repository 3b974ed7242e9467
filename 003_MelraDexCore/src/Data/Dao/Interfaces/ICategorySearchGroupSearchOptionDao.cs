/*
 * Extends IDao<CategorySearchGroupSearchOption> with a read of the search options in one category
 * search group. It also adds deletes by that group or by site, both marked ClearCache(false).
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICategorySearchGroupSearchOptionDao : IDao<CategorySearchGroupSearchOption>
    {
        CategorySearchGroupSearchOptionCollection GetCategorySearchGroupSearchOptionsByCategorySearchGroupId(int categorySearchGroupId);

        [ClearCache(false)]
        void DeleteCategorySearchGroupSearchOptionsByCategorySearchGroupId(int categorySearchGroupId);

        [ClearCache(false)]
        void DeleteCategorySearchGroupSearchOptionsBySiteId(int siteId);
    }
}

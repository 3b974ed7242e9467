/*
 * Extends IDao<CategorySearchGroup> with search group reads by category, plus deletes by category
 * or by site marked ClearCache(false).
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICategorySearchGroupDao : IDao<CategorySearchGroup>
    {
        CategorySearchGroupCollection GetCategorySearchGroupsByCategoryId(int categoryId);

        [ClearCache(false)]
        void DeleteCategorySearchGroupsByCategoryId(int categoryId);

        [ClearCache(false)]
        void DeleteCategorySearchGroupsBySiteId(int siteId);

        /// <summary>
        /// Several category ids pass in one string here, with an int display option, against the
        /// single-id read above.
        /// </summary>
        CategorySearchGroupCollection GetCategorySearchGroupsByCategoryIdDisplayOption(string categoryIds, int displayOption);
    }
}

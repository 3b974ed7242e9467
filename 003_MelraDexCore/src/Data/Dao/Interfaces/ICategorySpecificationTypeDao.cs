/*
 * Extends IDao<CategorySpecificationType> with reads by category or by category and specification
 * type, plus the highest sort order for a category. It also adds a site delete marked
 * ClearCache(false).
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICategorySpecificationTypeDao : IDao<CategorySpecificationType>
    {
        CategorySpecificationTypeCollection GetCategorySpecificationTypeByCategoryId(int categoryId);

        int GetMaxSortOrder(int categoryId);

        CategorySpecificationType GetCategorySpecificationTypeByCategoryIdSpecTypeId(int categoryId, int specTypeId);

        [ClearCache(false)]
        void DeleteCategorySpecificationTypeListBySiteId(int siteId);
    }
}

/*
 * Extends IDao<CategoryBranch> with a read of the branch joining a category to a subcategory and a
 * read of parent branches for a category. It also adds two deletes marked ClearCache(false).
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICategoryBranchDao : IDao<CategoryBranch>
    {
        CategoryBranch GetCategoryBranch(int categoryId, int subcategoryId);

        [ClearCache(false)]
        void DeleteCategoryBranchByCategoryId(int categoryId);

        [ClearCache(false)]
        void DeleteCategoryBranches(int siteId);

        CategoryBranchCollection GetParentCategoryBranchListForCategory(int categoryId);
    }
}

/*
 * Adds one read to IDao<CategorySearchOption>: the search options of a category.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICategorySearchOptionDao : IDao<CategorySearchOption>
    {
        CategorySearchOptionCollection GetCategorySearchOptionsByCategoryId(int categoryId);
    }
}

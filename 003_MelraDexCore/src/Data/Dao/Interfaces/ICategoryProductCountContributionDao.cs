/*
 * Extends IDao<CategoryProductCountContribution> with a product count per category and a read of
 * one category-subcategory contribution. It also adds a delete by nullable site id and a
 * parameterless truncate.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    using MelraDex.Core.Data.Entities;

    public interface ICategoryProductCountContributionDao : IDao<CategoryProductCountContribution>
    {
        void DeleteCategoryProductCountContributionBySiteId(int? siteId);

        int GetProductCountForCategory(int categoryId);

        CategoryProductCountContribution GetCategoryProductContribution(int categoryId, int subcategoryId);

        void TruncateCategoryProductCountContributions();
    }
}

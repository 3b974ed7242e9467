/*
 * Extends IDao<CategoryParameter> with parameter reads by category, by category and ParameterType,
 * by type and value within a site, and for several categories at once. It also adds a site delete
 * marked ClearCache(false).
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Caching;
    using MelraDex.Core.Data.Collections.ParameterCollections;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;

    #endregion

    public interface ICategoryParameterDao : IDao<CategoryParameter>
    {
        CategoryParameterCollection GetCategoryParametersByCategoryId(int categoryId);

        CategoryParameter GetCategoryParameter(int categoryId, ParameterType parameterType);

        [ClearCache(false)]
        void DeleteCategoryParameters(int siteId);

        /// <summary>
        /// Looks parameters up by type and value instead of by category.
        /// </summary>
        CategoryParameterCollection GetCategoryParameters(ParameterType parameterType, string parameterValue, int siteId);

        CategoryParameterCollection GetMultipleCategoriesParamters(string categoryIds, ParameterType parameterType);
    }
}

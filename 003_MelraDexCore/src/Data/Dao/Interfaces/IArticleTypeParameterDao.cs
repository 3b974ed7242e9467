using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using System;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for parameters attached to article types.
    /// </summary>
    public interface IArticleTypeParameterDao : IDao<ArticleTypeParameter>
    {
        /// <summary>
        /// This method returns the details of an article type parameter
        /// </summary>
        /// <param name="articleTypeId">The article Type</param>
        /// <returns>Article parameter type</returns>
        ArticleTypeParameterCollection GetArticleTypeParametersByArticleType(int articleTypeId);

        /// <summary>
        /// Gets the article type parameter by parameter type article type id.
        /// </summary>
        /// <param name="articleTypeId">The article type id.</param>
        /// <param name="parameterType">Type of the parameter.</param>
        ArticleTypeParameter GetArticleTypeParameterByParameterTypeArticleTypeId(int articleTypeId, ParameterType parameterType);

        /// <summary>
        /// Deletes the article type parameter.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        [ClearCache(false)]
        void DeleteArticleTypeParameters(int siteId);
    }
}

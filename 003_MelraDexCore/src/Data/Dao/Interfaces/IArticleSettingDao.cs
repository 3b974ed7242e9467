using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for article settings, keyed by template article.
    /// </summary>
    public interface IArticleSettingDao : IDao<ArticleSetting>
    {
        /// <summary>
        /// Method that gets all of the ArticleSettings that belong to the given templateArticleId
        /// </summary>
        /// <param name="templateArticleId">The id of the template.</param>
        /// <returns>ArticleSetting collection.</returns>
        ArticleSettingCollection GetArticleSettings(int templateArticleId);

        /// <summary>
        /// Removes settings for a whole site.
        /// </summary>
        void DeleteArticleSettings(int siteId);
    }
}

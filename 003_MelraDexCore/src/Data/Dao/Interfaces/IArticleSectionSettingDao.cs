using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for section settings, keyed by template section.
    /// </summary>
    public interface IArticleSectionSettingDao : IDao<ArticleSectionSetting>
    {
        /// <summary>
        /// Method that gets all of the ArticleSectionSettings that belong to the given templateSectionId
        /// </summary>
        /// <param name="templateSectionId">The id of the template section.</param>
        /// <returns>ArticleSectionSetting  collection.</returns>
        ArticleSectionSettingCollection GetArticleSectionSettings(int templateSectionId);

        /// <summary>
        /// Removes settings for a whole site.
        /// </summary>
        void DeleteArticleSectionSettings(int siteId);
    }
}

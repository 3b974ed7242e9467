/*
 * Extends IDao<ArticleResourceSettings> with reading a resource's settings by resource id and
 * deleting settings by site id.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IArticleResourceSettingDao : IDao<ArticleResourceSettings>
    {
        ArticleResourceSettingsCollection GetArticleResourceSettings(int resourceId);

        void DeleteResourceSettings(int siteId);
    }
}

/*
 * Data access for content-to-content settings: the generic IDao operations, a lookup by
 * association id and setting name, and two bulk deletes.
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Entities.Settings;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IContentToContentSettingDao : IDao<ContentToContentSetting>
    {
        ContentToContentSetting GetContentToContentSetting(int contentToContentId, string settingName);

        /// <summary>
        /// Both deletes pass false to ClearCache; IDao passes true only on
        /// SaveAndClearAllSiteCache.
        /// </summary>
        [ClearCache(false)]
        void DeleteContentToContentSettings(int siteId);

        [ClearCache(false)]
        void DeleteContentToContentSettingsByContentToContentId(int contentToContentId);
    }
}

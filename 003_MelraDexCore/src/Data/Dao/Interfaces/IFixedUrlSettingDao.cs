/*
 * Declares FixedUrlSetting access over IDao: all settings of one fixed URL, one setting found by
 * fixed URL id, key and site id, and a site-wide delete marked ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IFixedUrlSettingDao: IDao<FixedUrlSetting>
    {
        FixedUrlSettingCollection GetFixedUrlSettingsByFixedUrlId(int fixedUrlId);

        FixedUrlSetting GetFixedUrlSettingByFixedUrlIdAndSettingKey(int fixedUrlId, string settingKey, int siteId);

        [ClearCache(false)]
        void DeleteFixedUrlSettings(int siteId);
    }
}

/*
 * Extends IDao<ApplicationSetting> with a lookup of one setting by its name and a read of the
 * whole settings collection.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IApplicationSettingDao: IDao<ApplicationSetting>
    {
        ApplicationSetting GetApplicationSetting(string settingName);

        ApplicationSettingCollection GetApplicationSettings();
    }
}

/*
 * Declares ModuleInstanceSetting access over IDao: the settings of one module instance, and
 * deletes by site or by module instance, both marked ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IModuleInstanceSettingDao: IDao<ModuleInstanceSetting>
    {
        ModuleInstanceSettingsCollection GetModuleInstanceSettingsList(int moduleInstanceId);
        [ClearCache(false)]
        void DeleteModuleInstanceSettingListBySiteId(int siteId);
        [ClearCache(false)]
        void DeleteModuleInstanceSettingListByModuleInstanceId(int moduleInstanceId);
    }
}

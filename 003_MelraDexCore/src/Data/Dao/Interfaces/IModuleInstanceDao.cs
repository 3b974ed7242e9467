/*
 * Declares ModuleInstance access over IDao. It reads instances by page, site, page within a site,
 * module name, parent instance, or a setting name and value pair. A site delete is marked
 * ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IModuleInstanceDao: IDao<ModuleInstance>
    {
        ModuleInstanceCollection GetModuleInstancesByPageId(int pageId);
  
        ModuleInstanceCollection GetSiteModuleInstances(int siteId);
      
        ModuleInstanceCollection GetModuleInstancesForPage(int siteId, int pageId);
    
        [ClearCache(false)]
        void DeleteModuleInstanceListBySiteId(int siteId);
        ModuleInstanceCollection GetModuleInstances(string moduleName, int siteId);
        /// <summary>
        /// The parent instance id and page id are nullable, so either may be passed as null. The
        /// site id is required.
        /// </summary>
        ModuleInstanceCollection GetModuleInstances(int? parentModuleInstanceId, int siteId, int? pageId);

        ModuleInstanceCollection GetModuleInstancesByParentModuleInstanceId(int parentModuleInstanceId);

        ModuleInstanceCollection GetModuleInstanceByPageIdParentModuleIdNull(int pageId);

        ModuleInstanceCollection GetModuleInstancesBySettingNameAndValue(string name, string value);
    }
}

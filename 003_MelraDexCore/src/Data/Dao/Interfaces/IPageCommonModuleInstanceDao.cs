/*
 * Declares PageCommonModuleInstance access over IDao. It reads the entries of a page, or one entry
 * by page and module instance. Deletes by site, module instance or page are each marked
 * ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IPageCommonModuleInstanceDao: IDao<PageCommonModuleInstance>
    {
        [ClearCache(false)]
        void DeletePageCommonModuleInstanceList(int siteId);

        PageCommonModuleInstanceCollection GetPageCommonModuleInstanceList(int pageId);

        PageCommonModuleInstance GetPageCommonModuleInstance(int pageId, int moduleInstanceId);
    
        [ClearCache(false)]
        void DeletePageCommonModuleInstancesByModuleInstanceId(int moduleInstanceId);
   
        [ClearCache(false)]
        void DeletePageCommonModuleInstancesByPageId(int pageId);
    }
}

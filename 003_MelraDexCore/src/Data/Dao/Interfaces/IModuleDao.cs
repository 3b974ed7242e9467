/*
 * Declares Module access over IDao: every module, one module by user control name, and the modules
 * of a predefined page.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IModuleDao: IDao<Module>
    {
        ModuleCollection GetAllModules();

        Module GetModule(string userControlName);
        ModuleCollection GetModulesForPredefinedPage(int predefinedPageId);
    }
}

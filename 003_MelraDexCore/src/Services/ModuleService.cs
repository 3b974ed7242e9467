/*
 * Provides the module layer over the data access objects: it reads, saves and deletes module
 * definitions, module instances on pages, their settings, and the per-page overrides that let a
 * shared module instance have its own sort order or be hidden on one page. Module instances form a
 * tree through their parent ids. The two read paths walk that tree recursively, one into
 * ModuleInformation objects with settings attached and one into UIModuleInstance arrays for
 * editing. SavePageModuleInstances turns an edited UI tree back into stored rows. Multi-step
 * writes run in TransactionScope blocks; nested scopes use the default option and join the outer
 * transaction, so a whole operation commits or rolls back together.
 */
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using System.Transactions;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Every method creates the data access objects it needs through DaoFactory at call time, so
    /// the class keeps no state of its own between calls.
    /// </summary>
    public class ModuleService : ServiceBase,IModuleService
    {
        #region ModuleInstance Methods

        public ModuleInstance GetModuleInstance(int moduleInstanceId)
        {
            IModuleInstanceDao dao = DaoFactory.CreateDao<IModuleInstanceDao>();
            return dao.GetById(moduleInstanceId);
        }

        public void SaveModuleInstance(ModuleInstance instance)
        {
            IModuleInstanceDao dao = DaoFactory.CreateDao<IModuleInstanceDao>();
            dao.Save(instance);
        }

        public void SaveModuleInstanceSetting(ModuleInstanceSetting moduleInstanceSetting)
        {
            IModuleInstanceSettingDao dao = DaoFactory.CreateDao<IModuleInstanceSettingDao>();
            dao.Save(moduleInstanceSetting);
        }

        /// <summary>
        /// Saves the settings one by one with a single data access object and no transaction of its
        /// own. If a save throws, the settings before it stay saved unless the caller holds an
        /// ambient transaction.
        /// </summary>
        public void SaveModuleInstanceSettings(ModuleInstanceSettingsCollection settings)
        {
            IModuleInstanceSettingDao moduleInstanceSettingDao = DaoFactory.CreateDao<IModuleInstanceSettingDao>();
            foreach (ModuleInstanceSetting setting in settings)
            {
                moduleInstanceSettingDao.Save(setting);
            }
        }

        /// <summary>
        /// Deletes the dependent rows first (the per-page overrides of this instance, then its
        /// settings), because both refer to the instance by its id, and the instance row last. If
        /// any step throws, Complete is never reached, so disposing the scope rolls back the
        /// earlier deletes.
        /// </summary>
        public void DeleteModuleInstance(int moduleInstanceId)
        {
            IModuleInstanceDao dao = DaoFactory.CreateDao<IModuleInstanceDao>();
            IModuleInstanceSettingDao moduleInstanceSettingDao = DaoFactory.CreateDao<IModuleInstanceSettingDao>();
            IPageCommonModuleInstanceDao pageCommonModuleInstanceDao = DaoFactory.CreateDao<IPageCommonModuleInstanceDao>();

            using (TransactionScope transactionScope = new TransactionScope())
            {
                pageCommonModuleInstanceDao.DeletePageCommonModuleInstancesByModuleInstanceId(moduleInstanceId);
                moduleInstanceSettingDao.DeleteModuleInstanceSettingListByModuleInstanceId(moduleInstanceId);
                dao.DeleteById(moduleInstanceId);
                transactionScope.Complete();
            }
        }

        public void DeleteModuleInstanceSetting(ModuleInstanceSetting moduleInstanceSetting)
        {
            IModuleInstanceSettingDao dao = DaoFactory.CreateDao<IModuleInstanceSettingDao>();
            dao.Delete(moduleInstanceSetting);
        }
        #endregion

        #region Module methods

        public void SaveModule(Module module)
        {
            IModuleDao dao = DaoFactory.CreateDao<IModuleDao>();
            dao.Save(module);
        }

        public Module GetModule(int moduleId)
        {
            IModuleDao dao = DaoFactory.CreateDao<IModuleDao>();
            return dao.GetById(moduleId);
        }

        public Module GetModule(string userControlName)
        {
            IModuleDao dao = DaoFactory.CreateDao<IModuleDao>();
            return dao.GetModule(userControlName);
        }

        public ModuleCollection GetAllModules()
        {
            IModuleDao dao = DaoFactory.CreateDao<IModuleDao>();
            return dao.GetAllModules();
        }

        public ModuleInstanceCollection GetModuleInstanceByPageId(int pageId)
        {
            IModuleInstanceDao dao = DaoFactory.CreateDao<IModuleInstanceDao>();
            return dao.GetModuleInstancesByPageId(pageId);
        }

        public ModuleInstanceCollection GetModuleInstancesForPage(int siteId, int pageId)
        {
            IModuleInstanceDao dao = DaoFactory.CreateDao<IModuleInstanceDao>();
            return dao.GetModuleInstancesForPage(siteId, pageId);
        }

        public ModuleInstanceSettingsCollection GetModuleInstanceSettings(int moduleInstanceId)
        {
            IModuleInstanceSettingDao moduleInstanceSettingDao = DaoFactory.CreateDao<IModuleInstanceSettingDao>();
            return moduleInstanceSettingDao.GetModuleInstanceSettingsList(moduleInstanceId);
        }

        public void DeleteModuleInstanceSettings(int moduleInstanceId)
        {
            IModuleInstanceSettingDao moduleInstanceSettingDao = DaoFactory.CreateDao<IModuleInstanceSettingDao>();
            moduleInstanceSettingDao.DeleteModuleInstanceSettingListByModuleInstanceId(moduleInstanceId);
        }

        public ModuleCollection GetModulesForPredefinedPage(int predefinedPageId)
        {
            IModuleDao dao = DaoFactory.CreateDao<IModuleDao>();
            return dao.GetModulesForPredefinedPage(predefinedPageId);
        }

        /// <summary>
        /// Runs the same three deletes as DeleteModuleInstance, but through the public methods,
        /// under an outer scope. The inner scope in DeleteModuleInstance joins this one, so the
        /// whole removal commits only when this method completes.
        /// </summary>
        public void DeleteModuleInstanceAndSettings(int moduleInstanceId)
        {
            using (TransactionScope transactionScope = new TransactionScope())
            {
                DeletePageCommonModuleInstanceByModuleInstanceId(moduleInstanceId);

                DeleteModuleInstanceSettings(moduleInstanceId);

                DeleteModuleInstance(moduleInstanceId);

                transactionScope.Complete();
            }
        }

        public ModuleInstanceCollection GetSiteModuleInstances(int siteId)
        {
            return DaoFactory.CreateDao<IModuleInstanceDao>().GetSiteModuleInstances(siteId);
        }

        /// <summary>
        /// Deletes all module instances associated with a site Id
        /// </summary>
        public void DeleteModuleInstanceListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IModuleInstanceDao>().DeleteModuleInstanceListBySiteId(siteId);
        }

        public void DeleteModuleInstanceSettingListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IModuleInstanceSettingDao>().DeleteModuleInstanceSettingListBySiteId(siteId);
        }

        /// <summary>
        /// Removes settings only for instances on the page whose module definition name equals
        /// moduleName exactly, using a case-sensitive ordinal comparison. Each instance costs one
        /// module lookup; a page with no instances does nothing.
        /// </summary>
        public void DeleteModuleInstanceSettings(int pageId, string moduleName)
        {
            ModuleInstanceCollection moduleInstances = GetModuleInstanceByPageId(pageId);
            foreach (ModuleInstance instance in moduleInstances)
            {
                if (GetModule(instance.ModuleId).Name == moduleName)
                {
                    DeleteModuleInstanceSettings(instance.Id);
                }
            }
        }

        public ModuleInstanceCollection GetModuleInstances(string moduleName, int siteId)
        {
            return DaoFactory.CreateDao<IModuleInstanceDao>().GetModuleInstances(moduleName, siteId);
        }
        #endregion

        /// <summary>
        /// Starts from the top-level instances of the page (parent id null) and builds the full
        /// nested tree. Instances hidden on this page through a per-page override are left out.
        /// </summary>
        public ModuleInformationCollection GetModuleInformationHierarchy(int siteId, int pageId)
        {

            ModuleInstanceCollection moduleInstances = GetSortedModuleInstances(null, siteId, pageId);
            return GetModuleInformationHierarchy(moduleInstances, null, siteId, pageId);
        }

        /// <summary>
        /// Applies this page's overrides to the instances under the given parent. An instance that
        /// has an override row takes that row's sort order, and is dropped if the row is marked
        /// deleted. An instance without a row keeps its own sort order. For example, a shared
        /// instance with sort order 5 and an override of 2 is placed at 2, and one whose override
        /// is deleted disappears.
        /// </summary>
        private ModuleInstanceCollection GetSortedModuleInstances(int? parentModuleInstanceId, int siteId, int pageId)
        {
            ModuleInstanceCollection moduleInstances = GetModuleInstances(parentModuleInstanceId, siteId, pageId);

            PageCommonModuleInstanceCollection pageCommonModuleInstances = DaoFactory.CreateDao<IPageCommonModuleInstanceDao>().GetPageCommonModuleInstanceList(pageId);

            // Holds only the instances still shown on this page; the result is then ordered from
            // this list, not from the raw query.
            ModuleInstanceCollection inUsModuleInstances = new ModuleInstanceCollection();
            foreach (ModuleInstance moduleInstance in moduleInstances)
            {
                PageCommonModuleInstance pageCommonModuleInstance = pageCommonModuleInstances.FirstOrDefault(
                    m => m.ModuleInstanceId == moduleInstance.Id);
                if (pageCommonModuleInstance != null)
                {
                    moduleInstance.SortOrder = pageCommonModuleInstance.SortOrder;

                    if (!pageCommonModuleInstance.Deleted)
                    {
                        inUsModuleInstances.Add(moduleInstance);
                    }
                }
                else
                {
                    inUsModuleInstances.Add(moduleInstance);
                }
            }

            ModuleInstanceCollection ret =
                new ModuleInstanceCollection();
            // Orders by pane name using the default string comparison, then by sort order within
            // each pane. For example, "footer" entries come before "leftSidebar" entries, and
            // within a pane 1 comes before 2.
            var ienumerator = inUsModuleInstances.OrderBy(instance => instance.Pane).ThenBy(instance => instance.SortOrder);
            foreach (var x in ienumerator)
            {
                ret.Add(x);
            }


            return ret;
        }



        public ModuleInstanceCollection GetModuleInstances(int? parentModuleInstanceId, int siteId, int? pageId)
        {
            return DaoFactory.CreateDao<IModuleInstanceDao>().GetModuleInstances(parentModuleInstanceId, siteId, pageId);
        }

        /// <summary>
        /// Appends one ModuleInformation per instance, with its module definition and settings, to
        /// the given collection, or to a new one when null is passed. For each container it
        /// recurses into the node's own Children collection, so nesting follows parent ids. With a
        /// page id, children get the page's overrides and sorting. Without one, they come straight
        /// from the query.
        /// </summary>
        private ModuleInformationCollection GetModuleInformationHierarchy(
            ModuleInstanceCollection moduleInstances, ModuleInformationCollection moduleInformationCollection,
            int siteId, int? pageId)
        {
            if (moduleInformationCollection == null)
                moduleInformationCollection = new ModuleInformationCollection();

            IModuleDao moduleDao = DaoFactory.CreateDao<IModuleDao>();
            foreach (ModuleInstance instance in moduleInstances)
            {
                ModuleInformation moduleInformation = new ModuleInformation();
                moduleInformation.Instance = instance;
                moduleInformation.Definition = moduleDao.GetById(instance.ModuleId);
                moduleInformation.ModuleInstanceSettings.AddRange(GetModuleInstanceSettings(instance.Id));
                moduleInformationCollection.Add(moduleInformation);

                // Only container modules are asked for children; any other definition ends the
                // recursion at that node.
                if (moduleInformation.Definition.IsContainer)
                {
                    ModuleInstanceCollection childInstances = null;
                    if (!pageId.HasValue)
                    {
                        childInstances = GetModuleInstances(moduleInformation.Instance.Id, siteId, pageId);
                    }
                    else
                    {
                        childInstances = GetSortedModuleInstances(moduleInformation.Instance.Id, siteId, pageId.Value);
                    }
                    GetModuleInformationHierarchy(childInstances, moduleInformation.Children, siteId, pageId);
                }
            }
            return moduleInformationCollection;
        }

        /// <summary>
        /// Builds the top-level UI list (sorted, with per-page overrides applied) and then fills in
        /// each node's Children in place. The returned array is the root of the whole tree.
        /// </summary>
        public UIModuleInstance[] GetPageUIModules(int siteId, int? pageId)
        {
            ModuleInstanceCollection moduleInstances = GetModuleInstances(null, siteId, pageId);
            UIModuleInstance[] uiModuleInstances = GetSortedUIModuleInstances(pageId, moduleInstances);

            GetUIModulesHierarchy(uiModuleInstances, siteId, pageId);

            return uiModuleInstances;
        }

        /// <summary>
        /// Queries, for each node, the instances whose parent is that node. It then stores them as
        /// a sorted array and descends into them only when that array is not empty. The depth of
        /// recursion equals the depth of nesting.
        /// </summary>
        private void GetUIModulesHierarchy(UIModuleInstance[] uiModuleInstances, int siteId, int? pageId)
        {
            for (int i = 0; i < uiModuleInstances.Length; i++)
            {
                ModuleInstanceCollection childInstances = GetModuleInstances(
                    uiModuleInstances[i].ModuleInstanceId, siteId, pageId);
                UIModuleInstance[] tempUIInstances = GetSortedUIModuleInstances(pageId, childInstances);
                uiModuleInstances[i].Children = tempUIInstances;
                if (uiModuleInstances[i].Children.Length > 0)
                    GetUIModulesHierarchy(uiModuleInstances[i].Children, siteId, pageId);
            }
        }

        /// <summary>
        /// Returns null for a null input; GetSortedUIModuleInstances drops such entries. Unlike
        /// GetSortedModuleInstances, a shared instance hidden on this page is kept but flagged
        /// through CommonModuleDeleted, so an editor can still show it.
        /// </summary>
        private UIModuleInstance GetUIModuleInstance(ModuleInstance moduleInstance, int? pageId)
        {
            UIModuleInstance uiModuleInstance = null;
            if (moduleInstance != null)
            {
                uiModuleInstance = new UIModuleInstance();
                uiModuleInstance.ModuleInstanceId = moduleInstance.Id;
                uiModuleInstance.ModuleId = moduleInstance.ModuleId;
                uiModuleInstance.Pane = moduleInstance.Pane;
                uiModuleInstance.Title = moduleInstance.Title;
                uiModuleInstance.TitleLinkUrl = moduleInstance.TitleLinkUrl;
                uiModuleInstance.Pane = moduleInstance.Pane;
                uiModuleInstance.SortOrder = moduleInstance.SortOrder;
                uiModuleInstance.Enabled = moduleInstance.Enabled;
                uiModuleInstance.CustomCssClass = moduleInstance.CustomCssClass;
                // Checks the file system for the module's settings control, so building each UI
                // node needs a current HTTP request.
                uiModuleInstance.ModuleSettingsAvailable = this.ModuleSettingsAvailable(moduleInstance.ModuleId);
                IModuleDao dao = DaoFactory.CreateDao<IModuleDao>();
                Module module = dao.GetById(moduleInstance.ModuleId);
                uiModuleInstance.IsContainer = module.IsContainer;
                uiModuleInstance.ModuleText = module.Name;
                // An instance without a page id is shared. Only then, and only when a page id was
                // asked for, is the page's override row used to replace the sort order and set the
                // deleted flag.
                if (!moduleInstance.PageId.HasValue)
                {
                    // this is a common module
                    uiModuleInstance.CommonModule = true;

                    if (pageId.HasValue)
                    {
                        IPageCommonModuleInstanceDao pCMDao = DaoFactory.CreateDao<
                                                                                      IPageCommonModuleInstanceDao>();
                        PageCommonModuleInstance pCommonModuleInst = pCMDao.GetPageCommonModuleInstance(pageId.Value, moduleInstance.Id);
                        if (pCommonModuleInst != null)
                        {
                            // found page specific settings
                            uiModuleInstance.SortOrder = pCommonModuleInst.SortOrder;
                            uiModuleInstance.CommonModuleDeleted = pCommonModuleInst.Deleted;
                        }
                    }
                }
            }

            return uiModuleInstance;
        }

        /// <summary>
        /// Reports whether a settings control exists for the module, by file name. For example, a
        /// module named "News" is checked at "~/Platform/ModuleInstanceSettings/NewsSettings.ascx"
        /// under the application root. It relies on HttpContext.Current, which is null outside a
        /// web request.
        /// </summary>
        private bool ModuleSettingsAvailable(int moduleId)
        {
            Module module = this.GetModule(moduleId);
            return System.IO.File.Exists(System.Web.HttpContext.Current.Server.MapPath("~/Platform/ModuleInstanceSettings/" + module.Name + "Settings.ascx"));

        }

        /// <summary>
        /// Runs the deletes before the saves, inside one transaction, so a failure anywhere rolls
        /// back both. Top-level instances are renumbered from 1 per pane in array order. For
        /// example, [contentPane A, leftSidebar B, contentPane C] gives A=1, B=1, C=2. Any pane
        /// name not in the list gets sort order 0.
        /// </summary>
        public void SavePageModuleInstances(UIModuleInstance[] moduleInstances, int[] deletedModuleInstances, int? pageId, int siteId)
        {

            using (TransactionScope transactionScope = new TransactionScope())
            {

                //delete old ones
                for (int i = 0; i < deletedModuleInstances.Length; i++)
                {
                    this.DeleteModuleInstanceAndSettings(deletedModuleInstances[i]);
                }


                int headerSortOrder = 1;
                int paneSortOrder = 1;
                int sidebarSortOrder = 1;
                int footerSortOrder = 1;
                int contentPaneHeaderSortOrder = 1;
                int contentPaneFooterSortOrder = 1;

                foreach (UIModuleInstance uiModuleInstance in moduleInstances)
                {
                    int sortOrder = 0;
                    if (uiModuleInstance.Pane == "contentPane") sortOrder = paneSortOrder++;
                    else if (uiModuleInstance.Pane == "leftSidebar") sortOrder = sidebarSortOrder++;
                    else if (uiModuleInstance.Pane == "footer") sortOrder = footerSortOrder++;
                    else if (uiModuleInstance.Pane == "pageHeader") sortOrder = headerSortOrder++;
                    else if (uiModuleInstance.Pane == "contentPaneHeader") sortOrder = contentPaneHeaderSortOrder++;
                    else if (uiModuleInstance.Pane == "contentPaneFooter") sortOrder = contentPaneFooterSortOrder++;

                    // Top-level instances pass their own Enabled flag as the enable value and have
                    // no parent id.
                    SavePageModuleInstance(uiModuleInstance, pageId, siteId, null, uiModuleInstance.Enabled, sortOrder);
                }


                transactionScope.Complete();

            }
        }

        /// <summary>
        /// Saves one UI node and then its children recursively. The stored Enabled flag is the
        /// node's own flag combined with the enable value passed in. Since each child receives the
        /// parent's combined flag, disabling a container disables everything under it on save.
        /// </summary>
        private void SavePageModuleInstance(UIModuleInstance uiModuleInstance, int? pageId, int siteId, int? parentId, bool enable, int sortOrder)
        {
            IModuleInstanceDao moduleInstanceDao = DaoFactory.CreateDao<IModuleInstanceDao>();
            ModuleInstance moduleInstance = PopulateModuleInstance(uiModuleInstance, pageId, siteId, parentId);
            moduleInstance.SortOrder = sortOrder;
            moduleInstance.Enabled = moduleInstance.Enabled && enable;

            // if common mod isnt and page id is null, it is a new module instance we are dealing with, so save it first
            if (!pageId.HasValue)
            {
                moduleInstanceDao.Save(moduleInstance);
            }


            // For a shared instance edited on a page, the shared row itself is not written here.
            // Instead the page's override row is created or updated with the new sort order and
            // hidden flag, so other pages keep their own layout.
            if (!moduleInstance.PageId.HasValue)
            {

                // this is a common module
                if (pageId.HasValue)
                {
                    // see if page specific settings exist
                    IPageCommonModuleInstanceDao pCMDao = DaoFactory.CreateDao<
                                                                              IPageCommonModuleInstanceDao>();
                    PageCommonModuleInstance pCommonModuleInst = pCMDao.GetPageCommonModuleInstance(pageId.Value, moduleInstance.Id);
                    if (pCommonModuleInst == null)
                    {
                        // not found, create now
                        pCommonModuleInst = new PageCommonModuleInstance();
                    }

                    pCommonModuleInst.PageId = pageId.Value;
                    pCommonModuleInst.ModuleInstanceId = moduleInstance.Id;
                    pCommonModuleInst.SortOrder = sortOrder;
                    pCommonModuleInst.Deleted = uiModuleInstance.CommonModuleDeleted;

                    pCMDao.Save(pCommonModuleInst);
                }
            }
            else
            {
                // its not a common mod, save it
                moduleInstanceDao.Save(moduleInstance);

            }


            // Children are numbered from 1 within their parent, regardless of pane. They receive
            // the parent's id, as it stands after the saves above, as their parent id.
            if (uiModuleInstance.Children != null && uiModuleInstance.Children.Length > 0)
            {
                int tempsortOrder = 1;
                foreach (UIModuleInstance info in uiModuleInstance.Children)
                {
                    moduleInstance.SortOrder = tempsortOrder;
                    this.SavePageModuleInstance(info, pageId, siteId, moduleInstance.Id, moduleInstance.Enabled, tempsortOrder);
                    tempsortOrder++;
                }
            }
        }

        /// <summary>
        /// With a positive id, the stored instance is loaded first, so fields not copied below keep
        /// their stored values; otherwise a new instance is filled. The page id is taken from the
        /// argument only for instances not marked as shared. A shared one keeps whatever page id it
        /// already had.
        /// </summary>
        private ModuleInstance PopulateModuleInstance(UIModuleInstance uiModuleInstance, int? pageId, int siteId, int? parentId)
        {
            ModuleInstance moduleInstance = new ModuleInstance();
            IModuleInstanceDao moduleInstanceDao = DaoFactory.CreateDao<IModuleInstanceDao>();
            if (uiModuleInstance.ModuleInstanceId > 0)
            {
                moduleInstance = moduleInstanceDao.GetById(uiModuleInstance.ModuleInstanceId);
            }

            moduleInstance.CustomCssClass = uiModuleInstance.CustomCssClass;
            moduleInstance.Id = uiModuleInstance.ModuleInstanceId;
            moduleInstance.ModuleId = uiModuleInstance.ModuleId;
            moduleInstance.Pane = uiModuleInstance.Pane;
            moduleInstance.SiteId = siteId;
            moduleInstance.SortOrder = uiModuleInstance.SortOrder;
            moduleInstance.Title = uiModuleInstance.Title;
            moduleInstance.TitleLinkUrl = uiModuleInstance.TitleLinkUrl;
            moduleInstance.Enabled = uiModuleInstance.Enabled;
            moduleInstance.ParentId = parentId;
            if (!uiModuleInstance.CommonModule)
            {
                moduleInstance.PageId = pageId;
            }

            return moduleInstance;
        }

        /// <summary>
        /// After the save, the id held by the saved instance and the settings-control check are
        /// copied back onto the UI object. The caller then sees the id of a newly created row.
        /// </summary>
        public void SaveModuleInstance(UIModuleInstance uiModuleInstance, int siteId, int? pageId)
        {
            ModuleInstance instance = this.PopulateModuleInstance(uiModuleInstance, pageId, siteId, uiModuleInstance.ParentModuleInstanceId);
            IModuleInstanceDao dao = DaoFactory.CreateDao<IModuleInstanceDao>();
            dao.Save(instance);
            uiModuleInstance.ModuleInstanceId = instance.Id;
            uiModuleInstance.ModuleSettingsAvailable = this.ModuleSettingsAvailable(instance.ModuleId);
        }

        /// <summary>
        /// Builds a UI node for each non-null instance, including shared instances hidden on this
        /// page. It then orders them by pane name and then by sort order, the same order as
        /// GetSortedModuleInstances.
        /// </summary>
        public UIModuleInstance[] GetSortedUIModuleInstances(int? pageId, ModuleInstanceCollection moduleInstances)
        {
            List<UIModuleInstance> inUsUIModuleInstances = new List<UIModuleInstance>();
            foreach (ModuleInstance moduleInstance in moduleInstances)
            {
                UIModuleInstance uiModuleInstance = this.GetUIModuleInstance(moduleInstance, pageId);
                if (uiModuleInstance != null)
                {
                    inUsUIModuleInstances.Add(uiModuleInstance);
                }
            }

            return inUsUIModuleInstances.OrderBy(instance => instance.Pane).ThenBy(instance => instance.SortOrder).ToArray();
        }

        public void DeletePageCommonModuleInstanceByModuleInstanceId(int moduleInstanceId)
        {
            DaoFactory.CreateDao<IPageCommonModuleInstanceDao>().DeletePageCommonModuleInstancesByModuleInstanceId(moduleInstanceId);
        }


        public void DeletePageCommonModuleInstanceList(int siteId)
        {
            DaoFactory.CreateDao<IPageCommonModuleInstanceDao>().DeletePageCommonModuleInstanceList(siteId);

        }

        /// <summary>
        /// Moves every instance in the collection onto the given page and saves them inside one
        /// transaction. If any save throws, none of the changes commit.
        /// </summary>
        public void SaveModuleInstances(int pageId, ModuleInstanceCollection moduleInstanceCollection)
        {
            IModuleInstanceDao moduleInstanceDao = DaoFactory.CreateDao<IModuleInstanceDao>();
            using (TransactionScope transactionScope = new TransactionScope())
            {
                foreach (ModuleInstance instance in moduleInstanceCollection)
                {
                    instance.PageId = pageId;
                    moduleInstanceDao.Save(instance);
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Walks the ModuleInformation tree depth first inside one transaction; the recursive calls
        /// join it through their own nested scopes. Whether an instance is new is captured before
        /// its save, because an id of 0 marks a new instance. The id it holds after the save is
        /// then given to its children and settings before they are saved.
        /// </summary>
        public void SaveModuleInformationCollection(ModuleInformationCollection moduleInformationCollection)
        {
            // The saves go through a service instance obtained from ServiceFactory, while the
            // recursion below calls this instance directly.
            IModuleService moduleService = ServiceFactory.CreateService<ModuleService>();
            using (TransactionScope transactionScope = new TransactionScope())
            {
                foreach (ModuleInformation moduleInformation in moduleInformationCollection)
                {
                    bool newModuleInstance = moduleInformation.Instance.Id == 0;
                    moduleService.SaveModuleInstance(moduleInformation.Instance);
                    // Only new instances need their children and settings re-pointed. Existing
                    // instances already carry a non-zero id that the children and settings should
                    // match.
                    if (newModuleInstance)
                    {
                        foreach (ModuleInformation info in moduleInformation.Children)
                        {
                            info.Instance.ParentId = moduleInformation.Instance.Id;
                        }
                        foreach (ModuleInstanceSetting setting in moduleInformation.ModuleInstanceSettings)
                        {
                            setting.ModuleInstanceId = moduleInformation.Instance.Id;
                        }
                    }
                    moduleService.SaveModuleInstanceSettings(moduleInformation.ModuleInstanceSettings);
                    // Containers with no children end the recursion here; otherwise each child
                    // level is saved the same way.
                    if (!moduleInformation.EmptyContainer())
                        this.SaveModuleInformationCollection(moduleInformation.Children);
                }
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Finds instances through one of their settings, by setting name and value, as handled by
        /// the data access object.
        /// </summary>
        public ModuleInstanceCollection GetModuleInstancesBySettingNameAndValue(string name, string value)
        {
            return DaoFactory.CreateDao<IModuleInstanceDao>().GetModuleInstancesBySettingNameAndValue(name, value);
        }
    }
}

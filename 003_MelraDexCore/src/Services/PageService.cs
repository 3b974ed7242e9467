using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Helpers;

namespace MelraDex.Core.Services;

/// <summary>
/// The service class containing the methods encapsulating the page business.
/// </summary>
public class PageService : ServiceBase, IPageService
{
    /// <summary>
    /// Gets the Page entity having the given Page id.
    /// </summary>
    /// <param name="sitePageId">The primary key for the retrieved record.</param>
    /// <returns>An instance of the page entity.</returns>
    public Page GetSitePage(int sitePageId)
    {
        return this.DaoFactory.CreateDao<IPageDao>().GetById(sitePageId);
    }

    /// <summary>
    /// Gets the list of pages for the given site.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <returns>
    /// A collection of the page records.
    /// </returns>
    public PageCollection GetPagesBySiteId(int siteId)
    {
        return this.DaoFactory.CreateDao<IPageDao>().GetPagesBySiteId(siteId);
    }

    /// <summary>
    /// Gets the list of pages for the given site and parent page.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="parentPageId">
    /// The parent page id.
    /// </param>
    /// <returns>
    /// A collection of the page records.
    /// </returns>
    public PageCollection GetPagesBySiteIdAndParentPage(int siteId, int parentPageId)
    {
        return this.DaoFactory.CreateDao<IPageDao>().GetPagesBySiteIdAndParentPage(siteId, parentPageId);
    }

    /// <summary>
    /// Gets the page id for the given site by page name.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <param name="pageName">
    /// The name of the page.
    /// </param>
    /// <returns>
    /// An integer variable holding the page id.
    /// </returns>
    public int GetPageIdForSiteByName(int siteId, string pageName)
    {
        return this.DaoFactory.CreateDao<IPageDao>().GetPageIdForSiteByName(siteId, pageName);
    }

    /// <summary>
    /// Saves the page.
    /// </summary>
    /// <param name="page">
    /// The page to be saved.
    /// </param>
    public void SavePage(Page page)
    {
        this.DaoFactory.CreateDao<IPageDao>().Save(page);
    }

    /// <summary>
    /// Changes the Sort Order of pages of the parentPage
    /// </summary>
    /// <param name="pageId">The id of the page we are moving.</param>
    /// <param name="up">True to move the page up, false to move it down.</param>
    private void ChangeSortOrder(int pageId, bool up)
    {
        IPageDao pageDao = this.DaoFactory.CreateDao<IPageDao>();
        MelraDex.Core.Data.Entities.Page page = pageDao.GetById(pageId);
        PageCollection pageCollection = pageDao.GetPagesBySiteIdAndParentPage(page.SiteId, page.ParentPageId);
        // Re-fetch the page from the sibling collection so IndexOf finds the same instance that
        // Remove and Insert then act on.
        page = pageCollection[page.Id];
        int index = pageCollection.IndexOf(page);
        if (up)
        {
            index--;
        }
        else
        {
            index++;
        }

        // Moving the first page up gives -1 and moving the last page down gives Count; the order
        // is then left as it is.
        if (index < 0 || index >= pageCollection.Count)
        {
            return;
        }

        pageCollection.Remove(page.Id);
        pageCollection.Insert(index, page);
        // All sibling saves share one transaction, so a failure part-way leaves the stored order
        // as it was.
        using (TransactionScope scope = new TransactionScope())
        {
            // Every sibling is renumbered from 0 in list order, so any gaps or duplicate SortOrder
            // values already stored are flattened by a single move. With siblings A, B, C and B
            // moved up, the order becomes B, A, C and they are saved with 0, 1, 2.
            for (int i = 0; i < pageCollection.Count; i++)
            {
                pageCollection.Items[i].SortOrder = i;
                pageDao.Save(pageCollection.Items[i]);
            }

            scope.Complete();
        }
    }

    /// <summary>
    /// Moves the page up one notch in sort order.
    /// </summary>
    /// <param name="pageId">The id of the page we are moving.</param>
    public void MovePageUp(int pageId)
    {
        this.ChangeSortOrder(pageId, true);
    }

    /// <summary>
    /// Moves the page down one notch in sort order.
    /// </summary>
    /// <param name="pageId">The id of the page we are moving.</param>
    public void MovePageDown(int pageId)
    {
        this.ChangeSortOrder(pageId, false);
    }

    /// <summary>
    /// Moves the page to the left one notch.
    /// </summary>
    /// <param name="pageId">The id of the page we are moving.</param>
    public void MovePageLeft(int pageId)
    {
        IPageDao pageDao = this.DaoFactory.CreateDao<IPageDao>();
        MelraDex.Core.Data.Entities.Page page = pageDao.GetById(pageId);
        // The page must have a parent; Value throws when ParentPageId is null, which is the case
        // for a top-level page. The new parent is the grandparent, so the page ends up a sibling
        // of its former parent.
        MelraDex.Core.Data.Entities.Page newParentPage = pageDao.GetById(page.ParentPageId.Value);
        // Only the moved page is saved; the siblings it leaves behind keep their SortOrder values,
        // so a gap can remain.
        page.ParentPageId = newParentPage.ParentPageId;
        // Siblings are read before the page is saved under its new parent, so Count does not
        // include the page, and it lands last. With three pages already under the grandparent, the
        // page gets SortOrder 3.
        PageCollection pageCollection = pageDao.GetPagesBySiteIdAndParentPage(page.SiteId, page.ParentPageId);
        page.SortOrder = pageCollection.Count;
        pageDao.Save(page);
    }

    /// <summary>
    /// Moves the page to the right one notch.
    /// </summary>
    /// <param name="pageId">The id of the page we are moving.</param>
    public void MovePageRight(int pageId)
    {
        IPageDao pageDao = this.DaoFactory.CreateDao<IPageDao>();
        MelraDex.Core.Data.Entities.Page page = pageDao.GetById(pageId);
        PageCollection pageCollection = pageDao.GetPagesBySiteIdAndParentPage(page.SiteId, page.ParentPageId);
        page = pageCollection[page.Id];
        // The page is nested under the sibling just above it. For the first sibling the index is
        // -1 and the lookup fails, so such a page cannot be moved right.
        MelraDex.Core.Data.Entities.Page newParentPage = pageCollection.Items[pageCollection.IndexOf(page) - 1];
        page.ParentPageId = newParentPage.Id;
        pageCollection = pageDao.GetPagesBySiteIdAndParentPage(newParentPage.SiteId, newParentPage.Id);
        // The page goes to the end of the new parent's children, for the same reason as in
        // MovePageLeft: the count is read before the page is saved there.
        page.SortOrder = pageCollection.Count;
        pageDao.Save(page);
    }

    /// <summary>
    /// Gets a collection of all predefined page definitions.
    /// </summary>
    /// <returns>A predefined page collection</returns>
    public PredefinedPageCollection GetPredefinedPageList()
    {
        return this.DaoFactory.CreateDao<IPredefinedPageDao>().GetAllPredefinedPages();
    }

    /// <summary>
    /// Saves the predefined page.
    /// </summary>
    /// <param name="predefinedPage">
    /// The predefined page to be saved.
    /// </param>
    public void SavePredefinedPage(PredefinedPage predefinedPage)
    {
        this.DaoFactory.CreateDao<IPredefinedPageDao>().Save(predefinedPage);
    }

    /// <summary>
    /// Get a list of modules assigned to the page.
    /// </summary>
    /// <param name="pageId">
    /// The page id.
    /// </param>
    /// <returns>
    /// A collection of page modules.
    /// </returns>
    public PredefinedPageModuleCollection GetDefaultModules(int pageId)
    {
        return this.DaoFactory.CreateDao<IPredefinedPageModuleDao>().GetDefaultModules(pageId);
    }

    /// <summary>
    /// The save page modules.
    /// </summary>
    /// <param name="predefinedPageModule">
    /// The module.
    /// </param>
    public void SavePredefinedPageModule(PredefinedPageModule predefinedPageModule)
    {
        this.DaoFactory.CreateDao<IPredefinedPageModuleDao>().Save(predefinedPageModule);
    }

    /// <summary>
    /// Deletes the predefined page modules.
    /// </summary>
    /// <param name="pageModuleId">
    /// The page module id.
    /// </param>
    public void DeletePageModule(int pageModuleId)
    {
        this.DaoFactory.CreateDao<IPredefinedPageModuleDao>().DeleteById(pageModuleId);
    }

    /// <summary>
    /// Gets a list of pages from the predefined page collection not already added to the given site.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <returns>
    /// A collection of predefined pages.
    /// </returns>
    public PredefinedPageCollection GetApplicationPagesNotInSite(int siteId)
    {
        return this.DaoFactory.CreateDao<IPredefinedPageDao>().GetPredefinedPagesForSite(siteId);
    }

    /// <summary>
    /// Gets a list of pages only.
    /// </summary>
    /// <param name="siteId">
    /// The site id.
    /// </param>
    /// <returns>
    /// A collection of page.
    /// </returns>
    public PageCollection GetSitePages(int siteId)
    {
        return this.DaoFactory.CreateDao<IPageDao>().GetParentPageForSiteList(siteId);
    }

    /// <summary>
    /// Gets a page domain object by its internal name.
    /// </summary>
    /// <param name="pageName">
    /// The name of the page.
    /// </param>
    /// <returns>
    /// A page object.
    /// </returns>
    public PredefinedPage GetPredefinedPage(string pageName)
    {
        return this.DaoFactory.CreateDao<IPredefinedPageDao>().GetPredefinedPage(pageName);
    }

    /// <summary>
    /// Gets a list of page entities containing the selected page and all its children.
    /// </summary>
    /// <param name="pageId">
    /// The page id.
    /// </param>
    /// <returns>
    /// A page collection.
    /// </returns>
    public PageCollection GetPageWithChildrenList(int pageId)
    {
        return this.DaoFactory.CreateDao<IPageDao>().GetPageWithChildrenList(pageId);
    }


    /// <summary>
    /// Gets the list of parameters associated with the given page.
    /// </summary>
    /// <param name="pageId">
    /// The page Id.
    /// </param>
    /// <returns>
    /// A collection of Page Parameter Records
    /// </returns>
    public PageParameterCollection GetPageParameters(int pageId)
    {
        return this.DaoFactory.CreateDao<IPageParameterDao>().GetPageParameters(pageId);
    }

    /// <summary>
    /// Deletes the given page parameter.
    /// </summary>
    /// <param name="pageParameterId">
    /// The page parameter id.
    /// </param>
    public void DeletePageParameter(int pageParameterId)
    {
        this.DaoFactory.CreateDao<IPageParameterDao>().DeleteById(pageParameterId);
    }

    /// <summary>
    /// Deletes all the parameters associated with the page with the given id.
    /// </summary>
    /// <param name="pageId">
    /// The page id.
    /// </param>
    private void DeletePageParameters(int pageId)
    {
        IPageParameterDao parameterDao = this.DaoFactory.CreateDao<IPageParameterDao>();
        
        // Parameters
        foreach (MelraDex.Core.Data.Entities.Parameters.PageParameter pageParameter in parameterDao.GetPageParameters(pageId))
        {
            parameterDao.DeleteById(pageParameter.Id);
        }
    }

    /// <summary>
    /// Deletes the fixed url.
    /// </summary>
    /// <param name="pageId">
    /// The page id.
    /// </param>
    private void DeleteFixedUrls(int pageId)
    {
        // Fixed Url
        IFixedUrlDao fixedUrlDao = this.DaoFactory.CreateDao<IFixedUrlDao>();
        ILegacyFixedUrlDao legacyFixedUrlDao = this.DaoFactory.CreateDao<ILegacyFixedUrlDao>();
        FixedUrl fixedUrl = fixedUrlDao.GetFixedUrl(ContentType.Page, pageId);
        if (fixedUrl != null)
        {
            // Legacy Fixed Urls
            LegacyFixedUrlCollection legacyFixedUrlCollection = legacyFixedUrlDao.GetLegacyFixedUrlList(
                fixedUrl.Id);
            foreach (LegacyFixedUrl legacyFixedUrl in
                legacyFixedUrlCollection)
            {
                legacyFixedUrlDao.DeleteById(legacyFixedUrl.Id);
            }

            fixedUrlDao.DeleteById(fixedUrl.Id);
        }
    }

    /// <summary>
    /// Deletes the module instance hierarchy.
    /// </summary>
    /// <param name="pageId">
    /// The page id.
    /// </param>
    private void DeleteModuleInstanceHierarchy(int pageId)
    {
        IModuleInstanceDao moduleInstanceDao = this.DaoFactory.CreateDao<IModuleInstanceDao>();
        IModuleInstanceSettingDao moduleInstanceSettingDao = this.DaoFactory
            .CreateDao<IModuleInstanceSettingDao>();

        ModuleInstanceCollection moduleInstanceCollection = moduleInstanceDao.GetModuleInstancesByPageId(
            pageId);

        // Instances are deleted in descending id order. This presumes that child instances have
        // higher ids than their parents, so children go before parents. Each instance's settings
        // are deleted before the instance itself.
        foreach (Data.Entities.ModuleInstance moduleInstance in
            moduleInstanceCollection.OrderByDescending(x => x.Id).ToList())
        {
            // Get the settings for this module instance
            ModuleInstanceSettingsCollection moduleInstanceSettingCollection =
                moduleInstanceSettingDao.GetModuleInstanceSettingsList(moduleInstance.Id);

            // Delete the settings for this module instance
            foreach (ModuleInstanceSetting moduleInstanceSetting in moduleInstanceSettingCollection)
            {
                moduleInstanceSettingDao.DeleteById(moduleInstanceSetting.Id);
            }

            //Delete the module instance
            moduleInstanceDao.DeleteById(moduleInstance.Id);
        }
    }

    /// <summary>
    /// Deletes the module instances.
    /// </summary>
    /// <param name="pageId">The page id.</param>
    private void DeleteModuleInstances(int pageId)
    {
        IModuleInstanceDao moduleInstanceDao = this.DaoFactory.CreateDao<IModuleInstanceDao>();

        IModuleInstanceSettingDao moduleInstanceSettingDao = this.DaoFactory
            .CreateDao<IModuleInstanceSettingDao>();

        ModuleInstanceCollection moduleInstanceCollection =
            moduleInstanceDao.GetModuleInstanceByPageIdParentModuleIdNull(pageId);
        // When the page has no top-level instances, every instance on the page is deleted
        // directly, in the order the DAO returns them.
        if (moduleInstanceCollection.Count > 0)
        {
            // delete modules that are in the top level for the page.  Then we will find child modules underneath that.
            foreach (MelraDex.Core.Data.Entities.ModuleInstance moduleInstance in
                moduleInstanceCollection)
            {
                // A fresh id list is started for each top-level instance, so each subtree is
                // collected and deleted on its own.
                List<int> moduleInstanceIdsList = new List<int>();
                moduleInstanceIdsList.Add(moduleInstance.Id);
                this.GetChildModuleInstancesByParentId(moduleInstance.Id, moduleInstanceIdsList);
            }
        }
        else
        {
            foreach (MelraDex.Core.Data.Entities.ModuleInstance moduleInstance in
                moduleInstanceDao.GetModuleInstancesByPageId(
                    pageId))
            {
                // Get the settings for this module instance
                ModuleInstanceSettingsCollection moduleInstanceSettingCollection =
                    moduleInstanceSettingDao.GetModuleInstanceSettingsList(moduleInstance.Id);

                // Delete the settings for this module instance
                foreach (ModuleInstanceSetting moduleInstanceSetting in moduleInstanceSettingCollection)
                {
                    moduleInstanceSettingDao.DeleteById(moduleInstanceSetting.Id);
                }

                moduleInstanceDao.DeleteById(moduleInstance.Id);
            }
        }
    }

    /// <summary>
    /// Gets the child module instances by parent id.
    /// </summary>
    /// <param name="moduleInstanceId">The module instance id.</param>
    /// <param name="moduleInstanceIdsList">The module instance ids list.</param>
    private void GetChildModuleInstancesByParentId(int moduleInstanceId, List<int> moduleInstanceIdsList)
    {
        IModuleInstanceDao moduleInstanceDao = this.DaoFactory.CreateDao<IModuleInstanceDao>();

        IModuleInstanceSettingDao moduleInstanceSettingDao = this.DaoFactory
            .CreateDao<IModuleInstanceSettingDao>();

        ModuleInstanceCollection moduleInstanceCollection =
            moduleInstanceDao.GetModuleInstancesByParentModuleInstanceId(moduleInstanceId);

        // Recursion is depth-first. Ids are appended as they are visited, which keeps each parent
        // ahead of its descendants in the list.
        if (moduleInstanceCollection.Count > 0)
        {
            foreach (Data.Entities.ModuleInstance moduleInstance in
                moduleInstanceCollection)
            {
                moduleInstanceIdsList.Add(moduleInstance.Id);
                this.GetChildModuleInstancesByParentId(moduleInstance.Id, moduleInstanceIdsList);
            }
        }
        else
        {
            // delete the collected modules from the deepest one back up the stack.
            for (int i = moduleInstanceIdsList.Count - 1; i >= 0; i--)
            {
                // Get the settings for this module instance
                ModuleInstanceSettingsCollection moduleInstanceSettingCollection =
                    moduleInstanceSettingDao.GetModuleInstanceSettingsList(moduleInstanceIdsList[i]);

                // Delete the settings for this module instance
                foreach (ModuleInstanceSetting moduleInstanceSetting in moduleInstanceSettingCollection)
                {
                    moduleInstanceSettingDao.DeleteById(moduleInstanceSetting.Id);
                }

                moduleInstanceDao.DeleteById(moduleInstanceIdsList[i]);
            }
        }
    }

    /// <summary>
    /// Deletes the page with children list.
    /// </summary>
    /// <param name="pageId">The page id.</param>
    /// <param name="siteId">The site id.</param>
    public void DeletePageWithChildrenList(int pageId, int siteId)
    {
        IPageDao pageDao = this.DaoFactory.CreateDao<IPageDao>();
        IPageCommonModuleInstanceDao pageCommonModuleInstanceDao =
            this.DaoFactory.CreateDao<IPageCommonModuleInstanceDao>();

        // The page list is read before the transaction starts. If the list is empty, nothing is
        // deleted, but the site map is still cleared.
        PageCollection pageCollection = pageDao.GetPageWithChildrenList(pageId);
        bool success = false;
        using (TransactionScope transactionScope = new TransactionScope())
        {
            foreach (MelraDex.Core.Data.Entities.Page page in pageCollection)
            {
                // Page Parameters
                this.DeletePageParameters(page.Id);

                // Fixed Url
                this.DeleteFixedUrls(page.Id);

                // Page Common Module Instance
                pageCommonModuleInstanceDao.DeletePageCommonModuleInstancesByPageId(page.Id);

                // Module Instance
                this.DeleteModuleInstanceHierarchy(page.Id);

                // Page
                this.DeletePage(page.Id);
            }

            transactionScope.Complete();
            // success is set only after Complete. An exception inside the scope skips it, so the
            // cache is cleared only once the deletes have committed.
            success = true;
        }

        // Site Map
        if (success)
        {
            this.ClearSiteMap(siteId);
        }
    }


    /// <summary>
    /// Method to get the Page domain object
    /// </summary>
    /// <param name="pageId">The page id.</param>
    /// <returns>An instance of the page entity.</returns>
    public Page GetPage(int pageId)
    {
        return this.DaoFactory.CreateDao<IPageDao>().GetById(pageId);
    }

    /// <summary>
    /// Deletes the page with the given id
    /// </summary>
    /// <param name="pageId">The page id.</param>
    public void DeletePage(int pageId)
    {
        this.DaoFactory.CreateDao<IPageDao>().DeleteById(pageId);
    }

    /// <summary>
    /// Takes the name of the module type
    /// that was used to display the data return a list of pages that
    /// show that data.  This could be used when you choose to refresh
    /// your data and you want to be able to clear the cache on those pages
    /// 
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <param name="moduleName">The name of the module type.</param>
    /// <returns>A collection of page records</returns>
    public PageCollection GetPages(int siteId, string moduleName)
    {
        // Get the module instances on the site that use the given module
        ModuleInstanceCollection moduleInstances =
            this.DaoFactory.CreateDao<IModuleInstanceDao>().GetModuleInstances(moduleName, siteId);

        IPageDao pageDao = this.DaoFactory.CreateDao<IPageDao>();

        PageCollection pageCollection = new PageCollection();
        foreach (MelraDex.Core.Data.Entities.ModuleInstance mod in moduleInstances)
        {
            // Hit the database to get the page for the module instance
            MelraDex.Core.Data.Entities.Page page = pageDao.GetPageByModuleInstanceId(mod.Id);
            // Several module instances can sit on one page, so each page is added only once.
            if (!pageCollection.Contains(page.Id))
            {
                pageCollection.Add(page);
            }
        }

        return pageCollection;
    }

    /// <summary>
    /// Deletes the page list by site id.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    public void DeletePageListBySiteId(int siteId)
    {
        this.DaoFactory.CreateDao<IPageDao>().DeletePageListBySiteId(siteId);
    }

    /// <summary>
    /// Deletes the page parameter list by site id.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    public void DeletePageParameterListBySiteId(int siteId)
    {
        this.DaoFactory.CreateDao<IPageParameterDao>().DeletePageParameterListBySiteId(siteId);
    }

    /// <summary>
    /// Deletes the fixed URL list by site id.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    public void DeleteFixedUrlListBySiteId(int siteId)
    {
        this.DaoFactory.CreateDao<IFixedUrlDao>().DeleteFixedUrlListBySiteId(siteId);
    }

    /// <summary>
    /// Deletes the legacy fixed URL list by site id.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    public void DeleteLegacyFixedUrlListBySiteId(int siteId)
    {
        this.DaoFactory.CreateDao<ILegacyFixedUrlDao>().DeleteLegacyFixedUrlListBySiteId(siteId);
    }


    /// <summary>
    /// Gets a parameter specific to a page and one of the parameter types assigned to pages.
    /// </summary>
    /// <param name="pageId">The page id.</param>
    /// <param name="parameterType">Type of the parameter.</param>
    /// <returns>A parameter</returns>
    public PageParameter GetPageParameter(int pageId, ParameterType parameterType)
    {
        return this.DaoFactory.CreateDao<IPageParameterDao>().GetParameter(pageId, parameterType);
    }

    /// <summary>
    /// Saves a page, its child pages, and all of the pages page parameters.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="fixedUrl">The fixed URL.</param>
    /// <param name="site">The site.</param>
    /// <param name="pageParameters">The page parameters.</param>
    public void SavePageInformation(Page page, FixedUrl fixedUrl, Site site,
        PageParameterCollection pageParameters)
    {
        IPageDao pageDao = this.DaoFactory.CreateDao<IPageDao>();
        ISiteDao siteDao = this.DaoFactory.CreateDao<ISiteDao>();

        // Check for existing name for new page
        if (page.Id == 0)
        {
            MelraDex.Core.Data.Entities.Page existingPageName = pageDao.GetBySiteIdPageName(
                page.SiteId, page.Name);
            if (existingPageName != null)
            {
                throw new ServiceException("A page already exists with the name : " + existingPageName.Name);
            }
        }

        bool success = false;
        using (TransactionScope transactionScope = new TransactionScope())
        {
            // Save the Page
            pageDao.Save(page);

            // A page named exactly "Home" becomes the site's homepage. This is case-sensitive and
            // applies only when a site is passed in.
            if (page.Name == "Home" && site != null)
            {
                // Save the Site
                site.HomepageId = page.Id;
                siteDao.Save(site);
            }

            // Page Parameters
            this.SavePageParameters(page.Id, pageParameters);

            // Fixed Url
            fixedUrl.PageId = page.Id;
            fixedUrl.ContentId = page.Id;
            // A URL is generated only for a new fixed URL. An existing URL keeps its value even if
            // the page title changes.
            if (fixedUrl.Id == 0)
            {
                fixedUrl.Url = this.GetPageFixedUrl(page);
            }

            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            siteService.SaveFixedUrl(fixedUrl);

            transactionScope.Complete();
            success = true;
        }

        // Site Map
        if (success)
        {
            // When no site is supplied, the cache is cleared for the page's own site.
            this.ClearSiteMap(site != null ? site.Id : page.SiteId);
        }
    }

    /// <summary>
    /// Gets the page fixed URL. Private method.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <returns>The URL string.</returns>
    private string GetPageFixedUrl(MelraDex.Core.Data.Entities.Page page)
    {
        // Builds the URL as slash, page id, dash, formatted title, slash. For page 42 the result
        // starts with "/42-" and ends with "/". The id prefix keeps URLs distinct even when two
        // pages share a title.
        return "/" + page.Id + "-" + StringHelper.FormatUrl(page.Title) + "/";
    }


    /// <summary>
    /// Saves the page parameters.
    /// </summary>
    /// <param name="pageId">The page id.</param>
    /// <param name="pageParameters">The page parameters.</param>
    public void SavePageParameters(int pageId, PageParameterCollection pageParameters)
    {
        IPageParameterDao pageParameterDao = this.DaoFactory.CreateDao<IPageParameterDao>();

        // This scope joins any ambient transaction, so when SavePageInformation calls it, the
        // parameters commit or roll back together with the page.
        using (TransactionScope transactionScope = new TransactionScope())
        {
            foreach (PageParameter pageParameter in pageParameters)
            {
                // Each parameter is rebound to the given page before it is saved, whatever PageId
                // it carried before.
                pageParameter.PageId = pageId;
                pageParameterDao.Save(pageParameter);
            }

            transactionScope.Complete();
        }
    }


    /// <summary>
    /// Gets the predefined page.
    /// </summary>
    /// <param name="predefinedPageId">The predefined page id.</param>
    /// <returns>The requested predefined page entity</returns>
    public PredefinedPage GetPredefinedPage(int predefinedPageId)
    {
        return this.DaoFactory.CreateDao<IPredefinedPageDao>().GetById(predefinedPageId);
    }

    /// <summary>
    /// Gets a list of pages for a site limiting access to only 
    /// those in a certain range.  Used for creating a paginated list.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <param name="pageIndex">Index of the page.</param>
    /// <param name="pageSize">Size of the page.</param>
    /// <returns>
    /// A collection of pages.
    /// </returns>
    public PageCollection GetPagesBySiteIdPageIndexPageSize(int siteId, int pageIndex, int pageSize)
    {
        return this.DaoFactory.CreateDao<IPageDao>().GetPagesBySiteIdPageIndexPageSize(siteId, pageIndex,
            pageSize);
    }

    /// <summary>
    /// Gets a collection of pages for a site that are matched by a string contained
    /// in the name of the page
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <param name="searchText">The search text.</param>
    /// <param name="isEnabled">The enabled state to filter by, or null for any.</param>
    /// <param name="selectLimit">The maximum number of rows to return.</param>
    /// <returns>A list of pages for a given site that match a search string.
    /// </returns>
    public PageCollection GetPagesBySiteIdLikePageTitle(int siteId, string searchText, bool? isEnabled,
        int selectLimit)
    {
        return this.DaoFactory.CreateDao<IPageDao>().GetPagesBySiteIdLikePageTitle(siteId, searchText,
            isEnabled, selectLimit);
    }

    /// <summary>
    /// Saves a list of pages that have ids that match pages in the site.
    /// The sortOrder and ParentPageId are updated.  This is used
    /// to set the sortOrder and ParentPageId from a list of pages sorted by parent id
    /// and sort order in the treelist.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <param name="newPages">The new pages.</param>
    public void SavePageList(int siteId, PageCollection newPages)
    {
        // get the pages already in the site.
        PageCollection existingAll = this.GetPagesBySiteId(siteId);

        IPageDao pageDao = this.DaoFactory.CreateDao<IPageDao>();

        foreach (Data.Entities.Page newPage in newPages)
        {
            // Only pages that already exist in the site are updated, and only their parent and
            // sort order. Ids that are not found are skipped silently.
            MelraDex.Core.Data.Entities.Page existing = existingAll.FirstOrDefault((p) => p.Id == newPage.Id);
            if (existing != null)
            {
                existing.ParentPageId = newPage.ParentPageId;
                existing.SortOrder = newPage.SortOrder;
                // Each page is saved separately, outside any transaction, so a failure can leave
                // the tree half updated.
                pageDao.Save(existing);
            }
        }

        this.ClearSiteMap(siteId);
    }


    /// <summary>
    /// Clears the site map.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    public void ClearSiteMap(int siteId)
    {
        RemoteCacheManager remoteCacheManager = new RemoteCacheManager();
        remoteCacheManager.RemoveSiteMapBuilder(siteId);
    }

    /// <summary>
    /// Saves the page type.
    /// </summary>
    /// <param name="pageType">The page type.</param>
    public void SavePageType(PageType pageType)
    {
        this.DaoFactory.CreateDao<IPageTypeDao>().Save(pageType);
    }

    /// <summary>
    /// Deletes the page type.
    /// </summary>
    /// <param name="pageTypeId">The page type id.</param>
    public void DeletePageType(int pageTypeId)
    {
        this.DaoFactory.CreateDao<IPageTypeDao>().DeleteById(pageTypeId);
    }

    /// <summary>
    /// Gets the page types.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <returns>
    /// A collection of page types.
    /// </returns>
    public PageTypeCollection GetPageTypes(int siteId)
    {
        return this.DaoFactory.CreateDao<IPageTypeDao>().GetPageTypes(siteId);
    }

    /// <summary>
    /// Gets the page types.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <param name="pageCategoryId">The page category id.</param>
    /// <returns>
    /// A collection of page types.
    /// </returns>
    public PageTypeCollection GetPageTypes(int siteId, int pageCategoryId)
    {
        return this.DaoFactory.CreateDao<IPageTypeDao>().GetPageTypes(siteId, pageCategoryId);
    }

    /// <summary>
    /// Deletes the page types.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    public void DeletePageTypes(int siteId)
    {
        this.DaoFactory.CreateDao<IPageTypeDao>().DeletePageTypes(siteId);
    }

    /// <summary>
    /// Gets the page type object.
    /// </summary>
    /// <param name="pageTypeId">The page type id.</param>
    /// <returns>
    /// An instance of a page type.
    /// </returns>
    public PageType GetPageType(int pageTypeId)
    {
        return this.DaoFactory.CreateDao<IPageTypeDao>().GetById(pageTypeId);
    }


    /// <summary>
    /// Gets the content metadata list.
    /// </summary>
    /// <param name="contentId">The content id.</param>
    /// <param name="contentTypeId">The content type id.</param>
    /// <returns>A collection of content metatdata page records.</returns>
    public ContentMetadataPageCollection GetPageContentMetadataList(int contentId, int contentTypeId)
    {
        return this.DaoFactory.CreateDao<IContentMetadataPageDao>()
            .GetPageToContentMetadataByContentIdContentTypeId(contentId, contentTypeId);
    }

    /// <summary>
    /// Gets the pages.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <param name="pageCategoryId">The page category id.</param>
    /// <returns>A collection of page records.</returns>
    public PageCollection GetPagesBySiteIdPageCategoryId(int siteId, int pageCategoryId)
    {
        return this.DaoFactory.CreateDao<IPageDao>().GetPagesBySiteIdPageCategoryId(siteId, pageCategoryId);
    }

    /// <summary>
    /// Gets the page content metadata list.
    /// </summary>
    /// <param name="pageId">The page id.</param>
    /// <returns>A collection of content metadata page entities.</returns>
    public ContentMetadataPageCollection GetPageToContentMetadataByPageId(int pageId)
    {
        return this.DaoFactory.CreateDao<IContentMetadataPageDao>().GetPageToContentMetadataByPageId(pageId);
    }

    /// <summary>
    /// Saves the page content metadata.
    /// </summary>
    /// <param name="contentMetadataPage">The content metadata page.</param>
    public void SavePageContentMetadata(ContentMetadataPage contentMetadataPage)
    {
        this.DaoFactory.CreateDao<IContentMetadataPageDao>().Save(contentMetadataPage);
    }

    /// <summary>
    /// Saves the page content metadata.
    /// </summary>
    /// <param name="contentMetadataPageCollection">The content metadata pages to be saved.</param>
    public void SavePageContentMetadata(ContentMetadataPageCollection contentMetadataPageCollection)
    {
        foreach (ContentMetadataPage contentMetadataPage in contentMetadataPageCollection)
        {
            this.SavePageContentMetadata(contentMetadataPage);
        }
    }


    /// <summary>
    /// Gets the page content metadata by page id content type id content id.
    /// </summary>
    /// <param name="pageId">The page id.</param>
    /// <param name="contentTypeId">The content type id.</param>
    /// <param name="contentId">The content id.</param>
    /// <returns>A content metadata page record.</returns>
    public ContentMetadataPage GetPageContentMetadataByPageIdContentTypeIdContentId(int pageId,
        int contentTypeId, int contentId)
    {
        return this.DaoFactory.CreateDao<IContentMetadataPageDao>()
            .GetPageToContentMetadataByPageIdContentTypeIdContentId(pageId, contentTypeId,
                contentId);
    }


    /// <summary>
    /// Deletes the content metadata page.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    /// <param name="pageId">The page id.</param>
    /// <param name="contentMetadataId">The content metadata id.</param>
    public void DeleteContentMetadataPages(int siteId, int pageId, int contentMetadataId)
    {
        this.DaoFactory.CreateDao<IContentMetadataPageDao>()
            .DeleteContentMetadataPageListBySiteIdPageIdContentMetadataId(siteId, pageId, contentMetadataId);
    }

    /// <summary>
    /// Deletes the content metadata page.
    /// </summary>
    /// <param name="siteId">The site id.</param>
    public void DeleteContentMetadataPagesBySiteId(int siteId)
    {
        this.DaoFactory.CreateDao<IContentMetadataPageDao>().DeleteContentMetadataPageListBySiteId(siteId);
    }

    /// <summary>
    /// Gets a list of objects that contains the page entity, its parameters, module instances,
    /// and child modules.
    /// </summary>
    /// <param name="pageId">The page id.</param>
    /// <param name="siteId">The site id.</param>
    /// <returns>A page information containing page, its parameters, modules, and child modules.</returns>
    public PageInformation GetPageInformation(int pageId, int siteId)
    {
        IPageDao pageDao = this.DaoFactory.CreateDao<IPageDao>();
        IPageParameterDao pageParameterDao = this.DaoFactory.CreateDao<IPageParameterDao>();
        MelraDex.Core.Services.IModuleService moduleService = ServiceFactory.CreateService<ModuleService>();
        IFixedUrlDao fixedUrlDao = this.DaoFactory.CreateDao<IFixedUrlDao>();
        IPageCommonModuleInstanceDao pageCommonModuleInstanceDao =
            this.DaoFactory.CreateDao<IPageCommonModuleInstanceDao>();

        PageInformation pageInformation = new PageInformation();
        pageInformation.Page = pageDao.GetById(pageId);


        // load page parameter
        foreach (MelraDex.Core.Data.Entities.Parameters.PageParameter parameter in
            pageParameterDao.GetPageParameters(pageId))
        {
            pageInformation.PageParameterCollection.Add(parameter);
        }

        // load page module instances
        ModuleInformationCollection moduleInformationCollection =
            moduleService.GetModuleInformationHierarchy(siteId, pageId);
        pageInformation.ModuleInformationCollection.AddRange(moduleInformationCollection);


        // load page page specific module instances
        PageCommonModuleInstanceCollection pageCommonModuleInstanceCollection =
            pageCommonModuleInstanceDao.GetPageCommonModuleInstanceList(pageId);
        pageInformation.PageCommonModuleInstanceCollection.AddRange(pageCommonModuleInstanceCollection);
        // Common module instances shared with other pages are separated out, so the page-specific
        // list holds only modules that are not shared.
        HashSet<int> commonModuleIdCollection = new HashSet<int>(
            pageInformation.PageCommonModuleInstanceCollection.Select(x => x.ModuleInstanceId));

        pageInformation.PageSpecificModuleInformationCollection.AddRange(
            pageInformation.ModuleInformationCollection.Where(x => commonModuleIdCollection.Contains(x.Instance.Id) == false));

        // load page fixed url
        pageInformation.FixedUrl = fixedUrlDao.GetFixedUrl(ContentType.Page, pageInformation.Page.Id);

        return pageInformation;
    }

    /// <summary>
    /// Saves all the page information as a whole including page and its parameters, modules and its childs
    /// </summary>
    /// <param name="pageInformation">The page information.</param>
    public void SavePageInformation(PageInformation pageInformation)
    {
        IPageDao pageDao = this.DaoFactory.CreateDao<IPageDao>();
        Page page = pageInformation.Page;
        FixedUrl fixedUrl = pageInformation.FixedUrl;
        IModuleService moduleService = ServiceFactory.CreateService<ModuleService>();
        IPageCommonModuleInstanceDao pageCommonModuleInstanceDao =
            this.DaoFactory.CreateDao<IPageCommonModuleInstanceDao>();

        // Check for existing name for new page
        bool isNewPage = false;
        if (page.Id == 0)
        {
            isNewPage = true;
        }

        if (isNewPage)
        {
            Page existingPageName = pageDao.GetBySiteIdPageName(page.SiteId, page.Name);
            if (existingPageName != null)
            {
                throw new ServiceException("A page already exists with the name : " + existingPageName.Name);
            }
        }

        using (TransactionScope transactionScope = new TransactionScope())
        {
            // Save the Page
            pageDao.Save(page);

            // Page Parameters
            this.SavePageParameters(page.Id, pageInformation.PageParameterCollection);

            // Fixed Url
            fixedUrl.PageId = page.Id;
            fixedUrl.ContentId = page.Id;

            if (fixedUrl.Id == 0)
            {
                fixedUrl.Url = this.GetPageFixedUrl(page);
            }

            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            siteService.SaveFixedUrl(fixedUrl);

            // Ensure the page id is set as the page id for the module information entity is most likely not set when the user create the page object.
            this.SetModuleInformationCollectionPageId(pageInformation.ModuleInformationCollection, page.Id);

            // Save common module instance information
            foreach (PageCommonModuleInstance pageCommonModuleInstance in pageInformation
                .PageCommonModuleInstanceCollection)
            {
                // Set the pageid just in case we are saving a newly added page module
                if (isNewPage)
                {
                    pageCommonModuleInstance.PageId = page.Id;
                }

                pageCommonModuleInstanceDao.Save(pageCommonModuleInstance);
            }

            // Save module instance information
            moduleService.SaveModuleInformationCollection(pageInformation.PageSpecificModuleInformationCollection);

            transactionScope.Complete();

            // This call is inside the using block, after Complete, so the cache can be cleared
            // before the commit happens on Dispose. The commit can still fail at that point.
            this.ClearSiteMap(page.SiteId);
        }
    }

    /// <summary>
    /// Sets the module information collection page id. This method is used because the 
    /// pageInformation.ModuleInformationCollection instances will not have the PageId set when 
    /// pageInformation object is set because the user creates it outside of this object.
    /// </summary>
    /// <param name="moduleInformationCollection">The module information collection.</param>
    /// <param name="pageId">The page id.</param>
    private void SetModuleInformationCollectionPageId(ModuleInformationCollection moduleInformationCollection, int pageId)
    {
        foreach (ModuleInformation moduleInformation in moduleInformationCollection)
        {
            moduleInformation.Instance.PageId = pageId;
            // Recursion goes into children only when the container is not empty.
            if (moduleInformation.EmptyContainer() == false)
            {
                this.SetModuleInformationCollectionPageId(moduleInformation.Children, pageId);
            }
        }
    }

    /// <summary>
    /// Checks whether the page is among the pages of the site having the given category type.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="categoryType">The category type.</param>
    /// <returns>True if the page belongs to the category type; otherwise false.</returns>
    public bool IsJumpPage(Page page, CategoryType categoryType)
    {
        PageCollection pages = new PageCollection();

        // Trunk (parent) and Branch (child) query by their own value, and Leaf does the same. Any
        // other category type leaves the list empty, so the result is false.
        switch (categoryType)
        {
            case CategoryType.Leaf:
                pages = this.GetPagesBySiteIdPageCategoryId(page.SiteId, (int)CategoryType.Leaf);
                break;
            case CategoryType.Trunk:
            case CategoryType.Branch:
                pages = this.GetPagesBySiteIdPageCategoryId(page.SiteId, (int)categoryType);
                break;
        }

        // A linear search over all pages in the category, run on every call.
        return pages.Any(x => x.Id == page.Id);
    }

    /// <summary>
    /// Determines whether the two passed in pages are in a parent child relationship
    /// </summary>
    /// <param name="parentPageId">Parent page id</param>
    /// <param name="pageId">Page id</param>
    /// <returns>True if the pages are in a parent child relationship; otherwise false.</returns>
    public bool ValidatePageRelationship(int parentPageId, int pageId)
    {
        return this.DaoFactory.CreateDao<IPageDao>().ValidatePageRelationship(parentPageId, pageId);
    }
}

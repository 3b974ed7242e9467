/*
 * Declares Page data access over IDao. It lists pages by site, parent page, module name, page
 * category or title text, and looks up single pages by name or module instance. It also has a
 * parent relationship check and a site delete marked ClearCache(false).
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IPageDao: IDao<Page>
    {
        PageCollection GetPagesBySiteId(int siteId);
        
        int GetPageIdForSiteByName(int siteId, string pageName);
       
        PageCollection GetPagesBySiteIdAndParentPage(int siteId, int? parentPageId);

        PageCollection GetParentPageForSiteList(int siteId);

        Page GetBySiteIdPageName(int siteId, string pageName);

        PageCollection GetPageWithChildrenList(int pageId);

        PageCollection GetPages(int siteId, string moduleName);

        [ClearCache(false)]
        void DeletePageListBySiteId(int siteId);

        /// <summary>
        /// Marked NoCache, and paged by page index and page size rather than the start and end
        /// indexes used elsewhere.
        /// </summary>
        [NoCache]
        PageCollection GetPagesBySiteIdPageIndexPageSize(int siteId, int pageIndex, int pageSize);

        PageCollection GetPagesBySiteIdLikePageTitle(int siteId, string searchText, bool? isEnabled, int selectLimit);

        Page GetPageByModuleInstanceId(int moduleInstanceId);
      
        PageCollection GetPagesBySiteIdPageCategoryId(int siteId, int pageCategoryId);
      
        bool ValidatePageRelationship(int parentPageId, int pageId);
    }
}

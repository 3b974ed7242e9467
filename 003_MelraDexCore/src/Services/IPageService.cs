/*
 * Declares the operations on a site's pages. These include their parent and child hierarchy and
 * ordering, parameters and fixed URLs, and the predefined pages and modules that a page can be
 * built from. Pages can be fetched by id, site, module name, parent, title text or page index, and
 * saved either alone or with their fixed URL, site and parameters in one call.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;

namespace MelraDex.Core.Services
{
	public interface IPageService
	{
		void DeleteFixedUrlListBySiteId(int siteId);
		void DeleteLegacyFixedUrlListBySiteId(int siteId);
		void DeletePage(int pageId);
		void DeletePageListBySiteId(int siteId);
		void DeletePageModule(int pageModuleId);
		void DeletePageParameter(int pageParameterId);
		void DeletePageParameterListBySiteId(int siteId);
		/// <summary>
		/// This delete and GetPageWithChildrenList below act on a page together with its children
		/// rather than on a single page.
		/// </summary>
		void DeletePageWithChildrenList(int pageId, int siteId);
		PredefinedPageCollection GetApplicationPagesNotInSite(int siteId);
		PredefinedPageModuleCollection GetDefaultModules(int pageId);
		Page GetPage(int pageId);
		int GetPageIdForSiteByName(int siteId, string pageName);
		PageParameter GetPageParameter(int pageId, ParameterType parameterType);
		PageParameterCollection GetPageParameters(int pageId);
		PageCollection GetPages(int siteId, string moduleName);
		PageCollection GetPagesBySiteId(int siteId);
		PageCollection GetPagesBySiteIdAndParentPage(int siteId, int parentPageId);
		/// <summary>
		/// isEnabled is nullable, so a caller can pass null instead of true or false; selectLimit
		/// caps how many pages the search asks for.
		/// </summary>
		PageCollection GetPagesBySiteIdLikePageTitle(int siteId, string searchText, bool? isEnabled, int selectLimit);
		/// <summary>
		/// The paging here uses a page index and page size, unlike the start and end indexes used
		/// by the lead queries.
		/// </summary>
		PageCollection GetPagesBySiteIdPageIndexPageSize(int siteId, int pageIndex, int pageSize);
		PageCollection GetPageWithChildrenList(int pageId);
		PredefinedPage GetPredefinedPage(int predefinedPageId);
		PredefinedPage GetPredefinedPage(string pageName);
		PredefinedPageCollection GetPredefinedPageList();
		Page GetSitePage(int sitePageId);
		PageCollection GetSitePages(int siteId);
		/// <summary>
		/// The four Move methods each take only the page id, so the direction is chosen by which
		/// method is called.
		/// </summary>
		void MovePageDown(int pageId);
		void MovePageLeft(int pageId);
		void MovePageRight(int pageId);
		void MovePageUp(int pageId);
		/// <summary>
		/// The page, its fixed URL, its site and its parameters are passed together so that one
		/// call can save all of them.
		/// </summary>
		void SavePageInformation(Page page, FixedUrl fixedUrl, Site site, PageParameterCollection pageParameters);
		void SavePageParameters(int pageId, PageParameterCollection pageParameters);
		void SavePredefinedPage(PredefinedPage predefinedPage);
		void SavePredefinedPageModule(PredefinedPageModule predefinedPageModule);
		void SavePage(Page page);
		ContentMetadataPageCollection GetPageContentMetadataList(int contentId, int contentTypeId);
		bool IsJumpPage(Page page, CategoryType categoryType);
		/// <summary>
		/// Returns a bool for a proposed parent and child page pair, letting callers check the pair
		/// before changing a page's parent.
		/// </summary>
		bool ValidatePageRelationship(int parentPageId, int pageId);
	}
}

/*
 * Declares site configuration: sites and their types, the HTTP aliases tied to a site, site and
 * page parameters, fixed and legacy URLs for content, and menu actions. Lookups go by numeric id,
 * by a name or URL string, or by a ContentType and content id pair. Collections of aliases and
 * parameters are saved together with a separately passed site id.
 */
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using System.Collections.Generic;

namespace MelraDex.Core.Services
{
    public interface ISiteService
    {
        /// <summary>
        /// The only member that takes a template id, alongside the page and site it applies to.
        /// </summary>
        void ChangeArticleFixedUrlByPageIdSiteId(int pageId, int siteId, int templateId);
        /// <summary>
        /// Creates the site together with its aliases and parameters in one call, plus a path
        /// string for site information XML.
        /// </summary>
        void CreateNewSite(Site site, HttpAliasCollection httpAliases, SiteParameterCollection parameters, string siteInformationXmlPath);
        void DeleteFixedUrl(int fixedUrlId);
        void DeleteFixedUrlByContentTypeAndContentId(ContentType contentType, int contentId);
        void DeleteHttpAlias(int httpAliasId);
        void DeleteHttpAliasList(int siteId);
        void DeleteLegacyFixedUrl(int legacyFixedUrlId);
        void DeleteSite(Site site);
        void DeleteSite(int siteId);
        void DeleteSiteParameters(int siteId);
        FixedUrl GetFixedUrl(int fixedUrlId);
        FixedUrl GetFixedUrl(string url);
        /// <summary>
        /// The three GetFixedUrl overloads look up by id, by URL text, or by content type and id;
        /// DeleteFixedUrlByContentTypeAndContentId uses the third key.
        /// </summary>
        FixedUrl GetFixedUrl(ContentType contentType, int contentId);
        /// <summary>
        /// Returns the ids as a string array, not as ints.
        /// </summary>
        string[] GetFixedUrlIdForInternalUrl(string url, int siteId);
        /// <summary>
        /// Pages by a start and end index rather than by a page size.
        /// </summary>
        FixedUrlCollection GetFixedUrls(int siteId, int startIndex, int endIndex, ContentType contentType);
        HttpAliasCollection GetHttpAliasCollection();
        HttpAliasCollection GetHttpAliasCollectionBySiteId(int siteId);
        LegacyFixedUrl GetLegacyFixedUrl(string url);
        LegacyFixedUrlCollection GetLegacyFixedUrlList(int fixedUrlId);
        Page GetPage(int siteId, string pageName);
        int GetPageIdForSiteByName(int siteId, string pageName);
        PageParameter GetPageParameter(int pageId, ParameterType parameterType);
        HttpAlias GetPrimaryHttpAlias(int siteId);
        Site GetSite(int siteId);
        /// <summary>
        /// Resolves a site from an alias string, the opposite direction to
        /// GetHttpAliasCollectionBySiteId and GetPrimaryHttpAlias.
        /// </summary>
        Site GetSiteByHttpAlias(string httpAlias);
        string GetSiteImageUrl(int siteId, string mediaUrl);
        SiteCollection GetSiteList();
        Dictionary<int, Site> GetSitesDictionary();
        SiteCollection GetSitesSorted();
        SiteParameter GetSiteParameter(int siteId, ParameterType type);
        SiteParameterCollection GetSiteParameterListBySiteId(int siteId);
        SiteType GetSiteTypeById(int siteTypeId);
        SiteTypeCollection GetSiteTypeList();
        /// <summary>
        /// Save, SaveSite and the three-argument SaveSite all accept a Site; the last one also
        /// takes the same parameter and alias collection types that CreateNewSite takes.
        /// </summary>
        void Save(Site site);
        void SaveFixedUrl(FixedUrl fixedUrl);
        /// <summary>
        /// The site id is passed beside the collection, as in SaveSiteParameterCollection.
        /// </summary>
        void SaveHttpAliasCollection(HttpAliasCollection httpAliasCollection, int siteId);
        void SavePageParameter(PageParameter pageParameter);
        void SaveSite(Site site);
        void SaveSite(Site site, SiteParameterCollection siteParameters, HttpAliasCollection httpAlias);
        void SaveSiteParameter(SiteParameter parameter);
        void SaveSiteParameterCollection(SiteParameterCollection siteParameterCollection, int siteId);

        /// <summary>
        /// Keyed by a fixed URL id, whereas DeleteLegacyFixedUrl takes the id of a single legacy
        /// URL.
        /// </summary>
        void DeleteLegacyFixedUrls(int fixedUrlId);
        void SetSiteParameters(Parameters parameters, int siteId);

        MenuAction GetMenuAction(int actionId);
        /// <summary>
        /// A menu action is looked up either by its own id or by its type within one site.
        /// </summary>
        MenuAction GetMenuActionByType(MenuActionType actionType, int siteId);
        void DeleteMenuAction(int actionId);
        MenuActionCollection GetMenuActionListBySiteId(int siteId);
        void SaveMenuAction(MenuAction action);
        void DeleteMenuActionsBySiteId(int siteId);
    }
}

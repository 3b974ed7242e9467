/*
 * Gives site administration and lookup over DAO-backed entities: sites, HTTP aliases, site and
 * page parameters, fixed URLs with their legacy URLs, pages, client tokens and menu actions. Most
 * public methods create a DAO through DaoFactory on each call and pass the work to it. The larger
 * flows are alias-based site lookup, fixed URL saving that keeps legacy records, paged fixed URL
 * listing with batched product checks, and new-site creation. New-site creation runs in one
 * TransactionScope: it saves the site, its aliases and parameters, then builds common module
 * instances, pages, module trees, settings and page links from an XML template. Common modules
 * must be saved before pages, because page links look them up by module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Dao;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Helpers;
using System.Xml;
using System.Security.Cryptography;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Service that ties together the site-related DAOs and a few other services (lead, product,
    /// article, category, page); it keeps no state of its own between calls.
    /// </summary>
    public class SiteService : ServiceBase, ISiteService
    {
        public Site GetSiteByHttpAlias(string httpAlias)
        {
            // Stays null unless an alias with this exact name exists and is enabled, so a disabled
            // alias resolves to no site.
            Site site = null;
            // Loads the full alias collection and searches it by alias name, so each lookup reads
            // every alias.
            HttpAlias alias = GetHttpAliasCollection().GetByName(httpAlias);
            if (alias != null && alias.Enabled)
            {
                site = GetSite(alias.SiteId);
            }

            return site;
        }

        /// <summary>
        /// Tries the exact alias name first and falls back to a match on the alias domain only when
        /// that gives no site. A disabled alias found by name also counts as no site and leads to
        /// the domain lookup.
        /// </summary>
        public Site GetSiteByApiAlias(string apiAlias)
        {
            Site site = GetSiteByHttpAlias(apiAlias);
            if (site == null)
            {
                HttpAlias alias = GetHttpAliasCollection().GetByDomain(apiAlias);
                // As with the name lookup, a disabled alias found by domain gives null.
                if (alias != null && alias.Enabled)
                {
                    site = GetSite(alias.SiteId);
                }
            }

            return site;
        }

        public Site GetSite(int siteId)
        {
            return DaoFactory.CreateDao<ISiteDao>().GetById(siteId);
        }

        public SiteCollection GetSiteList()
        {
            return DaoFactory.CreateDao<ISiteDao>().SelectAll();
        }

        public Dictionary<int, Site> GetSitesDictionary()
        {
            return DaoFactory.CreateDao<ISiteDao>().GetSitesDictionary();
        }

        public SiteCollection GetSitesSorted()
        {
            return DaoFactory.CreateDao<ISiteDao>().GetSitesSorted();
        }

        public void Save(Site site)
        {
            DaoFactory.CreateDao<ISiteDao>().Save(site);
        }

        public HttpAliasCollection GetHttpAliasCollection()
        {
            return DaoFactory.CreateDao<IHttpAliasDao>().GetHttpAliasCollection();
        }

        public HttpAliasCollection GetHttpAliasCollectionBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IHttpAliasDao>().GetHttpAliasCollectionBySiteId(siteId);
        }

        /// <summary>
        /// Does the same as Save: it writes only the site row, with no transaction and no
        /// parameters or aliases.
        /// </summary>
        public void SaveSite(Site site)
        {
            DaoFactory.CreateDao<ISiteDao>().Save(site);
        }

        /// <summary>
        /// Saves the site, its parameters and its aliases as one unit. Without Complete the scope
        /// rolls back on dispose, so an exception in any step undoes all three.
        /// </summary>
        public void SaveSite(Site site, SiteParameterCollection siteParameters, HttpAliasCollection httpAlias)
        {
            using (TransactionScope tScope = new TransactionScope())
            {
                // The site is saved first because the next two calls stamp site.Id onto every
                // child row, which relies on Save having set the Id.
                DaoFactory.CreateDao<ISiteDao>().Save(site);
                SaveSiteParameterCollection(siteParameters, site.Id);
                SaveHttpAliasCollection(httpAlias, site.Id);
                tScope.Complete();
            }
        }

        public void DeleteHttpAlias(int httpAliasId)
        {
            DaoFactory.CreateDao<IHttpAliasDao>().DeleteById(httpAliasId);
        }

        /// <summary>
        /// Assigns every parameter to the given site and forces it enabled before saving, so the
        /// caller's Enabled and SiteId values are overwritten. A null collection saves nothing.
        /// </summary>
        public void SaveSiteParameterCollection(SiteParameterCollection siteParameterCollection, int siteId)
        {
            if (siteParameterCollection != null)
            {
                ISiteParameterDao siteParameterDao = DaoFactory.CreateDao<ISiteParameterDao>();
                foreach (SiteParameter parameter in siteParameterCollection)
                {
                    parameter.SiteId = siteId;
                    parameter.Enabled = true;
                    siteParameterDao.Save(parameter);
                }
            }
        }

        public void SaveSiteParameter(SiteParameter parameter)
        {
            DaoFactory.CreateDao<ISiteParameterDao>().Save(parameter);
        }

        public SiteParameterCollection GetSiteParameterListBySiteId(int siteId)
        {
            SiteParameterCollection siteParameterCollection = new SiteParameterCollection();
            siteParameterCollection = DaoFactory.CreateDao<ISiteParameterDao>().GetSiteParametersBySiteId(siteId);

            return siteParameterCollection;
        }

        public SiteParameter GetSiteParameter(int siteId, ParameterType type)
        {
            return DaoFactory.CreateDao<ISiteParameterDao>().GetSiteParameter(siteId, type);
        }

        /// <summary>
        /// Moves every alias onto the given site before saving it. Unlike the parameter version,
        /// Enabled is left as the caller set it. A null collection is skipped.
        /// </summary>
        public void SaveHttpAliasCollection(HttpAliasCollection httpAliasCollection, int siteId)
        {
            if (httpAliasCollection != null)
            {
                IHttpAliasDao httpAliasDao = DaoFactory.CreateDao<IHttpAliasDao>();
                foreach (HttpAlias httpAlias in httpAliasCollection)
                {
                    httpAlias.SiteId = siteId;
                    httpAliasDao.Save(httpAlias);
                }
            }
        }

        /// <summary>
        /// Seeds per-site lead types through LeadService. CreateNewSite calls this inside its
        /// transaction, right after the site's aliases and parameters.
        /// </summary>
        private static void SaveInitialDataForNewSite(int siteId)
        {
            ServiceFactory.CreateService<LeadService>().SaveLeadTypesForNewSite(siteId);
        }

        /// <summary>
        /// XML read helper: a missing node gives an empty string instead of null, so template
        /// fields left out of the XML become empty text.
        /// </summary>
        private static string GetText(XmlNode node)
        {
            if (node == null)
            {
                return string.Empty;
            }
            else
            {
                return node.InnerText;
            }
        }

        /// <summary>
        /// A missing node gives 0, and text that does not parse also gives 0 because TryParse
        /// leaves x at 0 on failure. For example, "12" gives 12, while "abc" or "" gives 0.
        /// </summary>
        private static int GetInt(XmlNode node)
        {
            if (node == null)
            {
                return 0;
            }
            else
            {
                int x;
                int.TryParse(node.InnerText, out x);
                return x;
            }
        }

        /// <summary>
        /// Only the text "true" counts as true, in any letter case ("True", "TRUE"). A missing
        /// node, "1", "yes" or " true" with spaces around it all give false.
        /// </summary>
        private static bool GetBool(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }

            string inner = node.InnerText;
            if (inner.ToLowerInvariant() == "true")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Limits a fixed URL to 255 characters. A longer URL is cut to 254; if that ends in "-",
        /// it is cut to 253 so no dangling hyphen stays. Then a trailing slash is added if one is
        /// missing. Example: a 300-character URL whose 254th character is "-" becomes 253
        /// characters plus "/", 254 in all. URLs of 255 characters or fewer are returned unchanged,
        /// even without a trailing slash. The url must not be null.
        /// </summary>
        private static string GetFormatedFixedUrl(string url)
        {
            const int maxFixedUrlLength = 255;

            if (url.Length > maxFixedUrlLength)
            {
                url = url.Substring(0, maxFixedUrlLength - 1);
                if (url.EndsWith("-", StringComparison.Ordinal))
                {
                    url = url.Substring(0, maxFixedUrlLength - 2);
                }

                url = VirtualPathUtility.AppendTrailingSlash(url);
            }

            return url;
        }

        public FixedUrl GetFixedUrl(int fixedUrlId)
        {
            return DaoFactory.CreateDao<IFixedUrlDao>().GetById(fixedUrlId);
        }

        public FixedUrl GetFixedUrl(string url)
        {
            return DaoFactory.CreateDao<IFixedUrlDao>().GetFixedUrl(url);
        }

        public LegacyFixedUrl GetLegacyFixedUrl(string url)
        {
            return DaoFactory.CreateDao<ILegacyFixedUrlDao>().GetLegacyFixedUrl(url);
        }

        public FixedUrl GetFixedUrl(ContentType contentType, int contentId)
        {
            return DaoFactory.CreateDao<IFixedUrlDao>().GetFixedUrl(contentType, contentId);
        }

        public Page GetPage(int siteId, string pageName)
        {
            return DaoFactory.CreateDao<IPageDao>().GetBySiteIdPageName(siteId, pageName);
        }

        public int GetPageIdForSiteByName(int siteId, string pageName)
        {
            return DaoFactory.CreateDao<IPageDao>().GetPageIdForSiteByName(siteId, pageName);
        }

        public PageParameter GetPageParameter(int pageId, ParameterType parameterType)
        {
            return DaoFactory.CreateDao<IPageParameterDao>().GetParameter(pageId, parameterType);
        }

        public void SavePageParameter(PageParameter pageParameter)
        {
            DaoFactory.CreateDao<IPageParameterDao>().Save(pageParameter);
        }

        /// <summary>
        /// Resolves a full or site-relative URL to a fixed URL and returns a two-item array: [0]
        /// the fixed URL id as invariant-culture text, [1] the name of the content it points to.
        /// When no fixed URL matches, it returns "-100" and an empty name.
        /// </summary>
        public string[] GetFixedUrlIdForInternalUrl(string url, int siteId)
        {
            // Lowercases first, so the scheme and alias matching below works on lowercase text.
            string currentUrl = url.ToLowerInvariant();
            if (currentUrl.Contains("http://"))
            {
                currentUrl = currentUrl.Replace("http://", string.Empty);
            }
            else if (currentUrl.Contains("https://"))
            {
                currentUrl = currentUrl.Replace("https://", string.Empty);
            }

            var httpAliases = GetHttpAliasCollectionBySiteId(siteId);
            foreach (HttpAlias alias in httpAliases)
            {
                if (currentUrl.StartsWith(alias.HttpAliasName, StringComparison.OrdinalIgnoreCase))
                {
                    currentUrl = currentUrl.Replace(alias.HttpAliasName.ToLowerInvariant(), string.Empty);
                    break;
                }
            }

            // Drops the query string, so "/10-widgets/?a=1" is looked up as "/10-widgets/".
            currentUrl = currentUrl.Split('?')[0];
            FixedUrl fixedUrl = GetFixedUrl(currentUrl);
            string name = string.Empty;

            string[] nameId = new string[2];
            if (fixedUrl != null)
            {
                var productService = ServiceFactory.CreateService<ProductService>();

                // Each case loads the target content to read its display name. A content id that
                // no longer exists would make the property access throw. Content types not listed
                // here leave the name empty but still return the id.
                switch (fixedUrl.ContentType)
                {
                    case ContentType.Article:
                        name = ServiceFactory.CreateService<ArticleService>().GetArticle(fixedUrl.ContentId).Title;
                        break;
                    case ContentType.Category:
                        name = ServiceFactory.CreateService<CategoryService>().GetById(fixedUrl.ContentId).Name;
                        break;
                    case ContentType.Product:
                        name = productService.GetProduct(fixedUrl.ContentId).Name;
                        break;
                    case ContentType.Page:
                        name = ServiceFactory.CreateService<PageService>().GetSitePage(fixedUrl.ContentId).Name;
                        break;
                    case ContentType.Vendor:
                        name = productService.GetVendor(fixedUrl.ContentId).Name;
                        break;
                }

                nameId[0] = fixedUrl.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
                nameId[1] = name;
            }
            else
            {
                nameId[0] = "-100";
                nameId[1] = string.Empty;
            }

            return nameId;
        }

        public LegacyFixedUrlCollection GetLegacyFixedUrlList(int fixedUrlId)
        {
            return DaoFactory.CreateDao<ILegacyFixedUrlDao>().GetLegacyFixedUrlList(fixedUrlId);
        }

        public void DeleteLegacyFixedUrl(int legacyFixedUrlId)
        {
            DaoFactory.CreateDao<ILegacyFixedUrlDao>().DeleteById(legacyFixedUrlId);
        }

        public void DeleteFixedUrl(int fixedUrlId)
        {
            DaoFactory.CreateDao<IFixedUrlDao>().DeleteById(fixedUrlId);
        }

        public void ChangeArticleFixedUrlByPageIdSiteId(int pageId, int siteId, int templateId)
        {
            DaoFactory.CreateDao<IFixedUrlDao>().ChangeArticleFixedUrlByPageIdSiteId(pageId, siteId, templateId);
        }

        public void DeleteSiteParameters(int siteId)
        {
            DaoFactory.CreateDao<ISiteParameterDao>().DeleteSiteParameters(siteId);
        }

        public void DeleteHttpAliasList(int siteId)
        {
            DaoFactory.CreateDao<IHttpAliasDao>().DeleteHttpAliasList(siteId);
        }

        public string GetSiteImageUrl(int siteId, string mediaUrl)
        {
            Site site = DaoFactory.CreateDao<ISiteDao>().GetById(siteId);

            return PathHelper.GetSiteImagesMediaUrl(mediaUrl) + site.HeaderImage;
        }

        /// <summary>
        /// Saves a new legacy record, then the changed fixed URL. Called only from the public
        /// SaveFixedUrl when a URL changes and no legacy record for the old URL exists yet.
        /// </summary>
        private void SaveFixedUrl(FixedUrl fixedUrl, LegacyFixedUrl legacyFixedUrl)
        {
            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            DaoFactory.CreateDao<ILegacyFixedUrlDao>().Save(legacyFixedUrl);
            fixedUrlDao.Save(fixedUrl);
        }

        /// <summary>
        /// Normalises the URL to the 255-character limit, then saves. New fixed URLs (Id 0 or
        /// below) are rejected if the URL is already taken. For an existing one whose URL changed,
        /// the new URL must be free. The old URL is then kept as a legacy URL so it still maps to
        /// this fixed URL. An unchanged URL is simply saved again.
        /// </summary>
        public void SaveFixedUrl(FixedUrl fixedUrl)
        {
            fixedUrl.Url = GetFormatedFixedUrl(fixedUrl.Url);
            if (fixedUrl.Id > 0)
            {
                // Assumes the id exists; a missing record would make originalFixedUrl null.
                FixedUrl originalFixedUrl = GetFixedUrl(fixedUrl.Id);
                if (fixedUrl.Url != originalFixedUrl.Url)
                {
                    if (GetFixedUrl(fixedUrl.Url) != null)
                    {
                        throw new ServiceException("Fixed url : '" + fixedUrl.Url + "' already exist.");
                    }

                    // Looks for a legacy record that already holds the old URL.
                    LegacyFixedUrl legacyFixedUrl = GetLegacyFixedUrl(originalFixedUrl.Url);
                    if (legacyFixedUrl != null)
                    {
                        // If that old URL is already a legacy URL of a different fixed URL, the
                        // save is refused. If it already belongs to this one, no second legacy
                        // record is written.
                        if (legacyFixedUrl.FixedUrlId != fixedUrl.Id)
                        {
                            throw new ServiceException("Legacy fixed url : '" + originalFixedUrl.Url + "' already exist.");
                        }
                        else
                        {
                            DaoFactory.CreateDao<IFixedUrlDao>().Save(fixedUrl);
                        }
                    }
                    else
                    {
                        // First rename away from this URL: records the old URL as an enabled
                        // legacy URL of this fixed URL and saves both rows.
                        LegacyFixedUrl legacyFixedUrlRecord = new LegacyFixedUrl();
                        legacyFixedUrlRecord.FixedUrlId = fixedUrl.Id;
                        legacyFixedUrlRecord.LegacyUrl = originalFixedUrl.Url;
                        legacyFixedUrlRecord.Enabled = true;

                        SaveFixedUrl(fixedUrl, legacyFixedUrlRecord);
                    }
                }
                else
                {
                    DaoFactory.CreateDao<IFixedUrlDao>().Save(fixedUrl);
                }
            }
            else
            {
                if (GetFixedUrl(fixedUrl.Url) != null)
                {
                    throw new ServiceException("Fixed url : '" + fixedUrl.Url + "' already exist.");
                }
                else
                {
                    DaoFactory.CreateDao<IFixedUrlDao>().Save(fixedUrl);
                }
            }
        }

        public void DeleteSite(int siteId)
        {
            DaoFactory.CreateDao<ISiteDao>().DeleteById(siteId);
        }

        public void DeleteSite(Site site)
        {
            DaoFactory.CreateDao<ISiteDao>().Delete(site);
        }

        /// <summary>
        /// Returns one page of fixed URLs for a single content type, with startIndex and endIndex
        /// passed to the DAO. Product URLs go through GetProductFixedUrls with batches of 50 ids.
        /// The listed types that do nothing, and any other value, return the empty collection
        /// created above.
        /// </summary>
        public FixedUrlCollection GetFixedUrls(int siteId, int startIndex, int endIndex, ContentType contentType)
        {
            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            FixedUrlCollection fixedUrl = new FixedUrlCollection();

            switch (contentType)
            {
                case ContentType.Page: fixedUrl = fixedUrlDao.GetPageFixedUrls(siteId, startIndex, endIndex);
                    break;
                case ContentType.Category: fixedUrl = fixedUrlDao.GetCategoryFixedUrls(siteId, startIndex, endIndex);
                    break;
                case ContentType.Product: fixedUrl = GetProductFixedUrls(siteId, startIndex, endIndex, 50);
                    break;
                case ContentType.Vendor: fixedUrl = fixedUrlDao.GetVendorFixedUrls(siteId, startIndex, endIndex);
                    break;
                case ContentType.Exhibition: fixedUrl = fixedUrlDao.GetExhibitionFixedUrls(siteId, startIndex, endIndex);
                    break;
                case ContentType.ExhibitionCategory: fixedUrl = fixedUrlDao.GetExhibitionCategoryFixedUrls(siteId, startIndex, endIndex);
                    break;
                case ContentType.ExhibitionVendor: fixedUrl = fixedUrlDao.GetExhibitionVendorFixedUrls(siteId, startIndex, endIndex);
                    break;
                case ContentType.Article: fixedUrl = fixedUrlDao.GetArticleFixedUrls(siteId, startIndex, endIndex);
                    break;
                case ContentType.Author: fixedUrl = fixedUrlDao.GetAuthorFixedUrls(siteId, startIndex, endIndex);
                    break;
                case ContentType.ProductSpecifications: break;
                case ContentType.Site: break;
                case ContentType.Lead: break;
                case ContentType.User: break;
                case ContentType.File: break;
                case ContentType.Tag: break;
            }

            return fixedUrl;
        }

        public HttpAlias GetPrimaryHttpAlias(int siteId)
        {
            return DaoFactory.CreateDao<IHttpAliasDao>().GetPrimaryHttpAlias(siteId);
        }

        public void DeleteFixedUrlByContentTypeAndContentId(ContentType contentType, int contentId)
        {
            DaoFactory.CreateDao<IFixedUrlDao>().DeleteFixedUrlByContentTypeContentId(contentType, contentId);
        }

        /// <summary>
        /// Creates a site from its entity, aliases, parameters and an XML template file, all in one
        /// transaction, so a failure anywhere (including a bad template) rolls back every row
        /// written so far. The template is expected to hold CommonModules/ModuleInstance and
        /// Pages/Page under its root element.
        /// </summary>
        public void CreateNewSite(Site site, HttpAliasCollection httpAliases, SiteParameterCollection parameters, string siteInformationXmlPath)
        {
            var productService = ServiceFactory.CreateService<ProductService>();

            using (TransactionScope pScope = new TransactionScope())
            {
                // Saving the site first gives site.Id, which every later step writes into its
                // rows.
                DaoFactory.CreateDao<ISiteDao>().Save(site);
                SaveHttpAliasCollection(httpAliases, site.Id);
                SaveSiteParameterCollection(parameters, site.Id);
                SaveInitialDataForNewSite(site.Id);

                XmlDocument doc = new XmlDocument();
                // With no resolver, Load does not fetch external resources such as DTDs or
                // entities that the template refers to.
                doc.XmlResolver = null;
                doc.Load(siteInformationXmlPath);

                XmlElement root = doc.DocumentElement;
                XmlNodeList commonModulesNodeList = root.SelectNodes("CommonModules/ModuleInstance");
                XmlNodeList pagesNodeList = root.SelectNodes("Pages/Page");

                // Common module instances must exist before pages, because
                // SaveNewSitePageCommonModuleInstances links pages to them by looking up the
                // site's module instances.
                SaveNewSiteCommonModuleInstances(commonModulesNodeList, site);
                SaveNewSitePages(pagesNodeList, site);

                // Creates the site's two product description specification types through
                // ProductService, after the pages and still inside the transaction.
                productService.SaveDescriptionSpecificationType(site.Id);
                productService.SaveSeoDescriptionSpecificationType(site.Id);

                pScope.Complete();
            }
        }

        /// <summary>
        /// Saves each top-level common module instance with no parent; children are handled by the
        /// recursive call.
        /// </summary>
        private void SaveNewSiteCommonModuleInstances(XmlNodeList commonModuleInstanceNodeList, Site site)
        {
            foreach (XmlNode commonModuleInstanceNode in commonModuleInstanceNodeList)
            {
                SaveNewSiteCommonModuleInstancesRecursively(commonModuleInstanceNode, site, null);
            }
        }

        /// <summary>
        /// Saves one site-wide module instance (no PageId) from its XML node, then its settings. If
        /// the module is a container, it then saves the nested ModuleInstances/ModuleInstance nodes
        /// with this instance's new Id as ParentId. A node whose ModuleUserControl matches no
        /// module is skipped together with all of its children.
        /// </summary>
        private void SaveNewSiteCommonModuleInstancesRecursively(XmlNode commonModuleInstanceNode, Site site, int? parentModuleInstanceId)
        {
            Module module = DaoFactory.CreateDao<IModuleDao>().GetModule(GetText(commonModuleInstanceNode.SelectSingleNode("ModuleUserControl")));
            if (module != null)
            {
                IModuleInstanceDao moduleInstanceDao = DaoFactory.CreateDao<IModuleInstanceDao>();
                ModuleInstance commonModuleInstance = new ModuleInstance();
                commonModuleInstance.SiteId = site.Id;
                commonModuleInstance.ModuleId = module.Id;
                commonModuleInstance.Enabled = true;
                commonModuleInstance.Title = GetText(commonModuleInstanceNode.SelectSingleNode("Title"));
                commonModuleInstance.ParentId = parentModuleInstanceId;
                commonModuleInstance.Pane = GetText(commonModuleInstanceNode.SelectSingleNode("Pane"));
                commonModuleInstance.SortOrder = GetInt(commonModuleInstanceNode.SelectSingleNode("SortOrder"));
                moduleInstanceDao.Save(commonModuleInstance);

                XmlNodeList moduleInstanceSettingNodeListForCommonModule = commonModuleInstanceNode.SelectNodes("ModuleInstanceSettings/ModuleInstanceSetting");
                SaveNewSitePageModuleInstanceSettings(moduleInstanceSettingNodeListForCommonModule, commonModuleInstance);

                if (module.IsContainer)
                {
                    // Save children.
                    foreach (XmlNode childNode in commonModuleInstanceNode.SelectNodes("ModuleInstances/ModuleInstance"))
                    {
                        SaveNewSiteCommonModuleInstancesRecursively(childNode, site, commonModuleInstance.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a page for each Pages/Page node whose Name matches a predefined page; other
        /// nodes are skipped. Each page gets a fixed URL, module instances, parameters and links to
        /// common modules. Navigation title and the title and description prefixes and suffixes
        /// start empty.
        /// </summary>
        private void SaveNewSitePages(XmlNodeList pageNodeList, Site site)
        {
            bool isHomePageSet = false;
            IPredefinedPageDao predefinedPageDao = DaoFactory.CreateDao<IPredefinedPageDao>();
            IPageDao pageDao = DaoFactory.CreateDao<IPageDao>();
            ISiteDao siteDao = DaoFactory.CreateDao<ISiteDao>();

            foreach (XmlNode pageNode in pageNodeList)
            {
                string xmlPageName = GetText(pageNode.SelectSingleNode("Name"));
                // The XML Name must match a predefined page, and the page keeps that name and the
                // predefined page's Id.
                PredefinedPage predefinedPage = predefinedPageDao.GetPredefinedPage(xmlPageName);

                if (predefinedPage != null)
                {
                    Page page = new Page();
                    page.SiteId = site.Id;
                    page.Enabled = true;
                    page.Name = xmlPageName;
                    page.PredefinedPageId = predefinedPage.Id;
                    page.Title = GetText(pageNode.SelectSingleNode("Title"));
                    page.Keywords = GetText(pageNode.SelectSingleNode("KeyWords"));
                    page.Template = GetText(pageNode.SelectSingleNode("Template"));
                    page.SortOrder = GetInt(pageNode.SelectSingleNode("SortOrder"));
                    page.Navigable = GetBool(pageNode.SelectSingleNode("Navigable"));
                    page.Hidden = GetBool(pageNode.SelectSingleNode("Hidden"));
                    page.LogIntoView = GetBool(pageNode.SelectSingleNode("LogInToView"));
                    page.NavigationTitle = string.Empty;
                    page.TitlePrefix = string.Empty;
                    page.TitleSuffix = string.Empty;
                    page.DescriptionPrefix = string.Empty;
                    page.DescriptionSuffix = string.Empty;

                    // The page must be saved before its fixed URL and child rows, because they all
                    // use page.Id.
                    pageDao.Save(page);

                    SaveNewSitePageFixedUrl(page);

                    // Only the first page whose SiteHomePage reads as true becomes the home page.
                    // After that the check is skipped, so later pages marked as home are ignored.
                    // Setting it saves the site a second time with HomepageId filled in.
                    if (!isHomePageSet)
                    {
                        XmlNode isHomePage = pageNode.SelectSingleNode("SiteHomePage");
                        if (isHomePage != null)
                        {
                            isHomePageSet = GetBool(isHomePage);

                            if (isHomePageSet)
                            {
                                site.HomepageId = page.Id;
                                siteDao.Save(site);
                            }
                        }
                    }

                    XmlNodeList moduleInstanceNodeList = pageNode.SelectNodes("ModuleInstances/ModuleInstance");
                    SaveNewSitePageModuleInstances(moduleInstanceNodeList, page);

                    XmlNodeList pageParameterNodeList = pageNode.SelectNodes("PageParameters/PageParameter");
                    SaveNewSitePageParameters(pageParameterNodeList, page);

                    XmlNodeList pageCommonModuleInstanceNodeList = pageNode.SelectNodes("PageCommonModuleInstances/PageCommonModuleInstance");
                    SaveNewSitePageCommonModuleInstances(pageCommonModuleInstanceNodeList, page);
                }
            }
        }

        /// <summary>
        /// Builds the page's fixed URL from its new Id and formatted title, in the form "/" + Id +
        /// "-" + formatted title + "/". For example, page 42 titled "About Us" becomes "/42-" plus
        /// whatever StringHelper.FormatUrl makes of the title, then "/". The URL is saved directly
        /// through the DAO, so it skips the 255-character trimming and duplicate checks in
        /// SaveFixedUrl.
        /// </summary>
        private void SaveNewSitePageFixedUrl(Page page)
        {
            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            FixedUrl fixedUrl = new FixedUrl();
            fixedUrl.ContentType = ContentType.Page;
            fixedUrl.ContentId = page.Id;
            fixedUrl.SiteId = page.SiteId;
            fixedUrl.PageId = page.Id;
            fixedUrl.Url = "/" + page.Id + "-" + StringHelper.FormatUrl(page.Title) + "/";
            fixedUrl.Enabled = true;
            fixedUrlDao.Save(fixedUrl);
        }

        /// <summary>
        /// Saves each PageParameter node as an enabled parameter of the page. ParameterType text
        /// must be a ParameterType member name, matched with case, or a number. Anything else makes
        /// Enum.Parse throw, which aborts the whole site creation.
        /// </summary>
        private void SaveNewSitePageParameters(XmlNodeList pageParameterNodeList, Page page)
        {
            if (pageParameterNodeList.Count > 0)
            {
                IPageParameterDao pageParameterDao = DaoFactory.CreateDao<IPageParameterDao>();
                foreach (XmlNode pageParameterNode in pageParameterNodeList)
                {
                    PageParameter pageParameter = new PageParameter();
                    pageParameter.PageId = page.Id;
                    pageParameter.ParameterType = (ParameterType)(Enum.Parse(typeof(ParameterType), GetText(pageParameterNode.SelectSingleNode("ParameterType"))));
                    pageParameter.ParameterValue = GetText(pageParameterNode.SelectSingleNode("ParameterValue"));
                    pageParameter.Enabled = true;
                    pageParameterDao.Save(pageParameter);
                }
            }
        }

        private void SaveNewSitePageModuleInstances(XmlNodeList moduleInstanceNodeList, Page page)
        {
            foreach (XmlNode moduleInstanceNode in moduleInstanceNodeList)
            {
                SaveNewSitePageModuleInstanceRecursively(moduleInstanceNode, page, null);
            }
        }

        /// <summary>
        /// Works like the common-module version but ties each instance to the page (PageId set) as
        /// well as the site. Container modules recurse into their nested ModuleInstances with the
        /// new instance Id as parent, and unknown modules are skipped along with their subtree.
        /// </summary>
        private void SaveNewSitePageModuleInstanceRecursively(XmlNode moduleInstanceNode, Page page, int? parentModuleInstanceId)
        {
            Module module = DaoFactory.CreateDao<IModuleDao>().GetModule(GetText(moduleInstanceNode.SelectSingleNode("ModuleUserControl")));
            if (module != null)
            {
                IModuleInstanceDao moduleInstanceDao = DaoFactory.CreateDao<IModuleInstanceDao>();
                ModuleInstance moduleInstance = new ModuleInstance();
                moduleInstance.SiteId = page.SiteId;
                moduleInstance.PageId = page.Id;
                moduleInstance.ModuleId = module.Id;
                moduleInstance.Enabled = true;
                moduleInstance.Title = GetText(moduleInstanceNode.SelectSingleNode("Title"));
                moduleInstance.ParentId = parentModuleInstanceId;
                moduleInstance.Pane = GetText(moduleInstanceNode.SelectSingleNode("Pane"));
                moduleInstance.SortOrder = GetInt(moduleInstanceNode.SelectSingleNode("SortOrder"));
                moduleInstanceDao.Save(moduleInstance);

                XmlNodeList moduleInstanceSettingNodeList = moduleInstanceNode.SelectNodes("ModuleInstanceSettings/ModuleInstanceSetting");
                SaveNewSitePageModuleInstanceSettings(moduleInstanceSettingNodeList, moduleInstance);

                if (module.IsContainer)
                {
                    // Save children.
                    foreach (XmlNode childNode in moduleInstanceNode.SelectNodes("ModuleInstances/ModuleInstance"))
                    {
                        SaveNewSitePageModuleInstanceRecursively(childNode, page, moduleInstance.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by page and common module instances: saves each ModuleInstanceSetting node as an
        /// enabled name/value pair of the given, already saved, instance.
        /// </summary>
        private void SaveNewSitePageModuleInstanceSettings(XmlNodeList moduleInstanceSettingNodeList, ModuleInstance moduleInstance)
        {
            if (moduleInstanceSettingNodeList.Count > 0)
            {
                IModuleInstanceSettingDao moduleInstanceSettingDao = DaoFactory.CreateDao<IModuleInstanceSettingDao>();
                foreach (XmlNode moduleInstanceSettingNode in moduleInstanceSettingNodeList)
                {
                    ModuleInstanceSetting moduleInstanceSetting = new ModuleInstanceSetting();
                    moduleInstanceSetting.ModuleInstanceId = moduleInstance.Id;
                    moduleInstanceSetting.Enabled = true;
                    moduleInstanceSetting.Name = GetText(moduleInstanceSettingNode.SelectSingleNode("Name"));
                    moduleInstanceSetting.Value = GetText(moduleInstanceSettingNode.SelectSingleNode("Value"));
                    moduleInstanceSettingDao.Save(moduleInstanceSetting);
                }
            }
        }

        /// <summary>
        /// Links a page to site-wide module instances that already exist. Each node's
        /// ModuleUserControl is resolved to a module, and the first common instance of that module
        /// is linked with the node's SortOrder and Deleted flag. If the module is unknown or has no
        /// common instance yet, nothing is linked.
        /// </summary>
        private void SaveNewSitePageCommonModuleInstances(XmlNodeList pageCommonModuleInstanceNodeList, Page page)
        {
            if (pageCommonModuleInstanceNodeList.Count > 0)
            {
                IModuleDao moduleDao = DaoFactory.CreateDao<IModuleDao>();
                IModuleInstanceDao moduleInstanceDao = DaoFactory.CreateDao<IModuleInstanceDao>();
                IPageCommonModuleInstanceDao pageCommonModuleInstanceDao = DaoFactory.CreateDao<IPageCommonModuleInstanceDao>();
                // Reads the site's module instances once and reuses them for every node on this
                // page.
                ModuleInstanceCollection commonModuleInstances = moduleInstanceDao.GetSiteModuleInstances(page.SiteId);

                foreach (XmlNode pageCommonModuleInstanceNode in pageCommonModuleInstanceNodeList)
                {
                    Module module = moduleDao.GetModule(GetText(pageCommonModuleInstanceNode.SelectSingleNode("ModuleUserControl")));
                    if (module != null)
                    {
                        ModuleInstance commonModuleInstance = commonModuleInstances.FirstOrDefault(M => M.ModuleId == module.Id);
                        if (commonModuleInstance != null)
                        {
                            PageCommonModuleInstance pageCommonModuleInstance = new PageCommonModuleInstance();
                            pageCommonModuleInstance.PageId = page.Id;
                            pageCommonModuleInstance.ModuleInstanceId = commonModuleInstance.Id;
                            pageCommonModuleInstance.SortOrder = GetInt(pageCommonModuleInstanceNode.SelectSingleNode("SortOrder"));
                            pageCommonModuleInstance.Deleted = GetBool(pageCommonModuleInstanceNode.SelectSingleNode("Deleted"));
                            pageCommonModuleInstanceDao.Save(pageCommonModuleInstance);
                        }
                    }
                }
            }
        }

        public SiteTypeCollection GetSiteTypeList()
        {
            return DaoFactory.CreateDao<ISiteTypeDao>().GetSiteTypeList();
        }

        public SiteType GetSiteTypeById(int siteTypeId)
        {
            return DaoFactory.CreateDao<ISiteTypeDao>().GetById(siteTypeId);
        }

        public void DeleteLegacyFixedUrls(int fixedUrlId)
        {
            DaoFactory.CreateDao<ILegacyFixedUrlDao>().DeleteLegacyFixedUrls(fixedUrlId);
        }

        /// <summary>
        /// Loads the site's parameters and stores them in the given Parameters object under a Site
        /// key for this site id. It also sets SiteId on that object.
        /// </summary>
        public void SetSiteParameters(Parameters parameters, int siteId)
        {
            parameters.SiteId = siteId;
            ParameterKey key = new ParameterKey(ParameterKey.ParameterEntity.Site, siteId);
            SiteParameterCollection siteParameterCollection = DaoFactory.CreateDao<ISiteParameterDao>().GetSiteParametersBySiteId(siteId);
            parameters.SetParameters(key, siteParameterCollection);
        }

        /// <summary>
        /// The default site is the one reached through a fixed alias name, using the same
        /// enabled-alias rules as GetSiteByHttpAlias; it is null if that alias is missing or
        /// disabled.
        /// </summary>
        public Site GetDefaultSite()
        {
            const string defaultDomain = "default.platform.example";
            return GetSiteByHttpAlias(defaultDomain);
        }

        /// <summary>
        /// Reads a page of product fixed URLs, then keeps only those the DAO confirms as valid. The
        /// product ids are sent in comma-separated batches of productQueryOutBatchSize, which must
        /// be positive for the loop to move on. Example: 120 rows with a batch size of 50 give
        /// three queries of 50, 50 and 20 ids.
        /// </summary>
        public FixedUrlCollection GetProductFixedUrls(int siteId, int startIndex, int endIndex, int productQueryOutBatchSize)
        {
            FixedUrlCollection tmpFixedUrlCollection = new FixedUrlCollection();
            FixedUrlCollection productFixedUrlCollection = new FixedUrlCollection();
            int takeIndex = 0;

            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            tmpFixedUrlCollection = fixedUrlDao.GetFixedUrlsByContentTypeSiteIdPagedList(siteId, ContentType.Product, startIndex, endIndex);

            if (tmpFixedUrlCollection.Count > 0)
            {
                // TotalCount is set to the size of the requested range (endIndex - startIndex +
                // 1), not the number of rows found or kept. It stays unset when the page is empty.
                productFixedUrlCollection.TotalCount = endIndex - startIndex + 1;
            }

            while (takeIndex < tmpFixedUrlCollection.Count)
            {
                string productIdCommaFormatedString = StringHelper.GetCommaSeparatedString(tmpFixedUrlCollection.Skip(takeIndex).Take(productQueryOutBatchSize), fUrl => fUrl.ContentId);
                productFixedUrlCollection.AddRange(fixedUrlDao.GetValidFixedUrlsByProductIdList(productIdCommaFormatedString, siteId));
                takeIndex += productQueryOutBatchSize;
            }

            return productFixedUrlCollection;
        }

        /// <summary>
        /// Signs data with HMAC-SHA1, using the UTF-8 bytes of both the key and the data, and
        /// returns the 20-byte hash in URL-token form. That form is base64 with URL-safe characters
        /// and the padding replaced by a trailing count digit.
        /// </summary>
        public string GetHmacKey(string data, string secretKey)
        {
            byte[] keyByte = System.Text.Encoding.UTF8.GetBytes(secretKey);
            byte[] dataBytes = System.Text.Encoding.UTF8.GetBytes(data);

            HMACSHA1 hmacSha1 = new HMACSHA1(keyByte);
            return HttpServerUtility.UrlTokenEncode(hmacSha1.ComputeHash(dataBytes));
        }

        /// <summary>
        /// Logins persist by default. Only a PersistUserLogin parameter whose value is exactly
        /// "False", with case, turns this off; "false" or any other value leaves it true.
        /// </summary>
        public bool PersistLogin(int siteId)
        {
            bool returnValue = true;
            SiteParameter persistLogin = GetSiteParameter(siteId, ParameterType.PersistUserLogin);
            if (persistLogin != null)
            {
                if (persistLogin.ParameterValue == "False")
                {
                    returnValue = false;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the cookie expiration period, 365 unless the site parameter holds a value. A
        /// non-empty value must be an integer in invariant-culture form, or int.Parse throws; a
        /// missing parameter or an empty value keeps 365.
        /// </summary>
        public int GetAuthenticationCookieExpirationPeriod(int siteId)
        {
            const int defaultExpirationPeriod = 365;
            int expirationPeriod = defaultExpirationPeriod;

            SiteParameter authenCookieExpirationParameter = GetSiteParameter(siteId, ParameterType.AuthenticationCookieExpirationPeriod);
            if (authenCookieExpirationParameter != null && authenCookieExpirationParameter.ParameterValue != string.Empty)
            {
                expirationPeriod = int.Parse(authenCookieExpirationParameter.ParameterValue, System.Globalization.CultureInfo.InvariantCulture);
            }

            return expirationPeriod;
        }

        public ClientTokenCollection GetClientTokensBySiteIdWithPaging(int siteId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<IClientTokenDao>().GetClientTokensBySiteIdWithPaging(siteId, startIndex, endIndex);
        }

        public ClientToken GetClientToken(int id)
        {
            return DaoFactory.CreateDao<IClientTokenDao>().GetById(id);
        }

        public ClientToken AuthenticateAccess(string token, int siteId)
        {
            return DaoFactory.CreateDao<IClientTokenDao>().AuthenticateAccess(token, siteId);
        }

        public ClientToken GetClientTokenByTokenAndSiteId(string token, int siteId)
        {
            return DaoFactory.CreateDao<IClientTokenDao>().GetClientTokenByTokenAndSiteId(token, siteId);
        }

        public ClientToken GetClientTokenByTokenName(string tokenName)
        {
            return DaoFactory.CreateDao<IClientTokenDao>().GetClientTokenByTokenName(tokenName);
        }

        public void SaveClientToken(ClientToken token)
        {
            DaoFactory.CreateDao<IClientTokenDao>().Save(token);
        }

        public void DeleteClientToken(int clientTokenId)
        {
            DaoFactory.CreateDao<IClientTokenDao>().DeleteById(clientTokenId);
        }

        public MenuAction GetMenuAction(int actionId)
        {
            return DaoFactory.CreateDao<IMenuActionDao>().GetById(actionId);
        }

        public MenuAction GetMenuActionByType(MenuActionType actionType, int siteId)
        {
            return DaoFactory.CreateDao<IMenuActionDao>().GetMenuActionByType(actionType, siteId);
        }

        public void DeleteMenuAction(int actionId)
        {
            DaoFactory.CreateDao<IMenuActionDao>().DeleteById(actionId);
        }

        public MenuActionCollection GetMenuActionListBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IMenuActionDao>().GetMenuActionListBySiteId(siteId);
        }

        public void SaveMenuAction(MenuAction action)
        {
            DaoFactory.CreateDao<IMenuActionDao>().Save(action);
        }

        public void DeleteMenuActionsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IMenuActionDao>().DeleteMenuActionsBySiteId(siteId);
        }
    }
}

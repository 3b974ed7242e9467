/*
 * Builds site URLs for pages, content, forum threads, sub-homes and external links, mostly by
 * asking SiteService for a FixedUrl (a stored path plus its owning SiteId) and handing it to the
 * five-argument GenerateNavigateUrl. That method chooses between an absolute URL on the owning
 * site's host, built by GetSiteUrl, and a path relative to the current application, optionally
 * prefixed with a sub-home segment from AppenedSubHomePrifix. Query parameters go at the end,
 * URL-encoded by AppenedParameters or appended raw by AppenedQueryStringParameters. Several
 * methods read HttpContext.Current, so they need an active request.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Services;

namespace MelraDex.Core.Web
{
    public static class UrlProvider
    {
        #region Public Methods

        /// <summary>
        /// Returns the application's virtual root, for example "/" at the site root or "/app" under
        /// a virtual directory.
        /// </summary>
        public static string GenerateHomepageUrl()
        {
            return HttpContext.Current.Request.ApplicationPath;
        }

        /// <summary>
        /// This and the overloads below resolve a FixedUrl and delegate with UrlType.None, so the
        /// result is relative when the content belongs to siteId and absolute on the owning site's
        /// host otherwise. Among them only the next overload lets the caller turn off the sub-home
        /// prefix.
        /// </summary>
        public static string GenerateNavigateUrl(ContentType contentType, int contentId, int siteId)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            FixedUrl fixedUrl = siteService.GetFixedUrl(contentType, contentId);
            return GenerateNavigateUrl(fixedUrl, UrlType.None, null, siteId, true);
        }

        public static string GenerateNavigateUrl(ContentType contentType, int contentId, int siteId, bool appendSubHome)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            FixedUrl fixedUrl = siteService.GetFixedUrl(contentType, contentId);
            return GenerateNavigateUrl(fixedUrl, UrlType.None, null, siteId, appendSubHome);
        }

        public static string GenerateNavigateUrl(ContentType contentType, int contentId, StringDictionary queryStringParameters, int siteId)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            FixedUrl fixedUrl = siteService.GetFixedUrl(contentType, contentId);
            return GenerateNavigateUrl(fixedUrl, UrlType.None, queryStringParameters, siteId, true);
        }

        /// <summary>
        /// Looks the page up by name on siteId, then goes through the content-id overload; the next
        /// method does the same with its first two arguments swapped.
        /// </summary>
        public static string GenerateNavigateUrl(string pageName, StringDictionary queryStringParameters, int siteId)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            Page staticPage = siteService.GetPage(siteId, pageName);
            return GenerateNavigateUrl(ContentType.Page, staticPage.Id, queryStringParameters, siteId);
        }

        public static string GenerateNavigateUrl(int siteId, string pageName, StringDictionary queryStringParameters)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            Page staticPage = siteService.GetPage(siteId, pageName);
            return GenerateNavigateUrl(ContentType.Page, staticPage.Id, queryStringParameters, siteId);
        }

        public static string GenerateNavigateUrl(FixedUrl fixedUrl, int siteId)
        {
            return GenerateNavigateUrl(fixedUrl, UrlType.None, null, siteId, true);
        }


        /// <summary>
        /// Bu method database'den fixed url tipini bir kez olsada cektiginde fixed urle ait siteId tipini almasi icin yazilmistir.
        /// </summary>
        /// <param name="fixedUrl"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public static string GenerateNavigateUrlFromFixedUrl(string fixedUrl, StringDictionary queryStringParameters, int siteId)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            // Resolves the FixedUrl by its stored url string rather than by content, so the result
            // depends on whatever SiteId that record holds.
            FixedUrl fixedUrlResult = siteService.GetFixedUrl(fixedUrl);
            return GenerateNavigateUrl(fixedUrlResult, UrlType.None, queryStringParameters, siteId, true);

        }
        public static string GenerateNavigateUrl(FixedUrl fixedUrl, StringDictionary queryStringParameters, int siteId)
        {
            return GenerateNavigateUrl(fixedUrl, UrlType.None, queryStringParameters, siteId, true);
        }

        /// <summary>
        /// Full URLs take the host from the FixedUrl's own SiteId, so the link points at the owning
        /// site whichever site the caller is on.
        /// </summary>
        public static string GenerateFullNavigateUrl(ContentType contentType, int contentId, StringDictionary parameters = null)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            FixedUrl fixedUrl = siteService.GetFixedUrl(contentType, contentId);
            return GenerateNavigateUrl(fixedUrl, UrlType.Full, parameters, fixedUrl.SiteId, true);
        }

        public static string GenerateFullNavigateUrl(FixedUrl fixedUrl)
        {
            return GenerateNavigateUrl(fixedUrl, UrlType.Full, null, fixedUrl.SiteId, true);
        }

        /// <summary>
        /// CurrentSite forces the relative branch even for content of another site; with siteId
        /// null, the sub-home lookup falls back to the FixedUrl's SiteId.
        /// </summary>
        public static string GenerateNavigateUrlForCurrentSite(ContentType contentType, int contentId, StringDictionary queryStringParameters)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            FixedUrl fixedUrl = siteService.GetFixedUrl(contentType, contentId);
            return GenerateNavigateUrl(fixedUrl, UrlType.CurrentSite, queryStringParameters, null, true);
        }

        public static string GenerateNavigateUrlForCurrentSite(ContentType contentType, int contentId, StringDictionary queryStringParameters, int currentSiteId)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            FixedUrl fixedUrl = siteService.GetFixedUrl(contentType, contentId);
            return GenerateNavigateUrl(fixedUrl, UrlType.CurrentSite, queryStringParameters, currentSiteId, true);
        }

        public static string GenerateNavigateUrlForCurrentSite(FixedUrl fixedUrl, StringDictionary queryStringParameters)
        {
            return GenerateNavigateUrl(fixedUrl, UrlType.CurrentSite, queryStringParameters, null, true);
        }

        public static string GetSiteUrl(int siteId)
        {
            StringBuilder urlBuilder = new StringBuilder();
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            HttpAlias httpAlias = siteService.GetPrimaryHttpAlias(siteId);
            if (httpAlias == null)
            {
                HttpAliasCollection httpAliasCollection = siteService.GetHttpAliasCollectionBySiteId(siteId);
                if (httpAliasCollection.Count > 0)
                    httpAlias = httpAliasCollection[0];
            }

            if (httpAlias != null)
            {
                if (siteService.GetSite(siteId).IsHttps)
                {
                    urlBuilder.Append("https://");
                }
                else
                {
                    urlBuilder.Append("http://");
                }
                urlBuilder.Append(httpAlias.HttpAliasName);
            }
            return urlBuilder.ToString();
        }

        public static string GetExternalUrl(int urlId, int? vendorId, int siteId)
        {
            StringBuilder externalUrlBuilder = new StringBuilder();
            // For urlId 42 and vendorId 7 this yields the site URL followed by
            // "/ExternalLink.aspx?uid=42&vendor=7"; without a vendor the "&vendor" part is left
            // off.
            externalUrlBuilder.Append(string.Format(CultureInfo.InvariantCulture, "{0}/{1}.aspx?{2}={3}", GetSiteUrl(siteId), "ExternalLink", "uid", urlId.ToString(CultureInfo.InvariantCulture)));
            if (vendorId.HasValue)
            {
                externalUrlBuilder.Append(string.Format(CultureInfo.InvariantCulture, "&{0}={1}", "vendor", vendorId.Value.ToString(CultureInfo.InvariantCulture)));
            }
            return externalUrlBuilder.ToString();
        }

        /// <summary>
        /// Builds an absolute URL to the ForumThreadPostList page with the thread id in "fthid";
        /// the host comes from the page's FixedUrl SiteId rather than directly from siteId.
        /// </summary>
        public static string GetForumThreadPostListPageUrl(int forumThreadId, int siteId)
        {
            StringDictionary queryStringParameters = new StringDictionary();
            string parameterKey = "fthid";
            queryStringParameters.Add(parameterKey, forumThreadId.ToString(CultureInfo.InvariantCulture));

            StringBuilder urlBuilder = new StringBuilder();
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            Page staticPage = siteService.GetPage(siteId, "ForumThreadPostList");
            FixedUrl forumFixedUrl = siteService.GetFixedUrl(ContentType.Page, staticPage.Id);
            urlBuilder.Append(GetSiteUrl(forumFixedUrl.SiteId));
            urlBuilder.Append(forumFixedUrl.Url);

            AppenedQueryStringParameters(queryStringParameters, urlBuilder);
            return urlBuilder.ToString();
        }

        /// <summary>
        /// Works like the list-page URL but targets ForumThreadPostDetail and adds the post id as
        /// "ftpid". For example, thread 5 and post 9 give "fthid=5" and "ftpid=9", joined by
        /// '&amp;' in the dictionary's enumeration order.
        /// </summary>
        public static string GetForumThreadPostDetailPageUrl(int forumThreadId, int forumThreadPostId, int siteId)
        {
            StringDictionary queryStringParameters = new StringDictionary();
            string parameterKey = "fthid";
            string postIdParameterKey = "ftpid";
            queryStringParameters.Add(parameterKey, forumThreadId.ToString(CultureInfo.InvariantCulture));
            queryStringParameters.Add(postIdParameterKey, forumThreadPostId.ToString(CultureInfo.InvariantCulture));

            StringBuilder urlBuilder = new StringBuilder();
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            Page staticPage = siteService.GetPage(siteId, "ForumThreadPostDetail");
            FixedUrl forumFixedUrl = siteService.GetFixedUrl(ContentType.Page, staticPage.Id);
            urlBuilder.Append(GetSiteUrl(forumFixedUrl.SiteId));
            urlBuilder.Append(forumFixedUrl.Url);

            AppenedQueryStringParameters(queryStringParameters, urlBuilder);
            return urlBuilder.ToString();
        }

        /// <summary>
        /// Branches are checked in order. Full comes first, so fixedUrl must be non-null for it.
        /// Otherwise a null fixedUrl yields the application path, a same-site FixedUrl or
        /// CurrentSite yields a relative path, and a foreign-site FixedUrl with None yields an
        /// absolute URL. Any other combination adds no path, only parameters. Example: a FixedUrl
        /// on site 2 requested with siteId 3 and None takes the absolute branch.
        /// </summary>
        public static string GenerateNavigateUrl(FixedUrl fixedUrl, UrlType urlType, StringDictionary queryStringParameters, int? siteId, bool appendSubHome)
        {
            StringBuilder urlBuilder = new StringBuilder();

            if (urlType == UrlType.Full)
            {
                urlBuilder.Append(GetSiteUrl(fixedUrl.SiteId));
                urlBuilder.Append(fixedUrl.Url);
            }
            else if (fixedUrl == null)
            {
                urlBuilder.Append(HttpContext.Current.Request.ApplicationPath);
            }
            else if (fixedUrl.SiteId == siteId || urlType == UrlType.CurrentSite)
            {
                // Under a virtual directory the path starts with the application path and no
                // sub-home segment is added; at the root the sub-home segment may take its place.
                if (HttpContext.Current.Request.ApplicationPath != "/")
                {
                    urlBuilder.Append(HttpContext.Current.Request.ApplicationPath);
                }
                else
                {
                    // For example, CurrentSite with siteId null uses fixedUrl.SiteId, while siteId
                    // 3 uses 3 even if the FixedUrl belongs to another site.
                    int usedSiteId = siteId.HasValue ? siteId.Value : fixedUrl.SiteId;
                    // Eger fixedUrl'in sitesi, o anki siteId'ye esit ise... AND urlType Full Degil ise...
                    if (appendSubHome)
                        AppenedSubHomePrifix(usedSiteId, urlBuilder, fixedUrl, null);

                }
                urlBuilder.Append(fixedUrl.Url);

            }


            else if (urlType == UrlType.None) // Eger fixedUrl'in sitesi, o anki siteId'ye esit degil ise...
            {
                urlBuilder.Append(GetSiteUrl(fixedUrl.SiteId));
                urlBuilder.Append(fixedUrl.Url);
            }
            // Parameters are encoded and appended after every branch, including the
            // application-path one.
            AppenedParameters(queryStringParameters, urlBuilder);
            return urlBuilder.ToString();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Joins parameters as "?k1=v1&amp;k2=v2" without encoding the values. In this class it is
        /// used only with numeric ids. StringDictionary stores keys in lower case and enumerates
        /// them in no fixed order.
        /// </summary>
        private static void AppenedQueryStringParameters(StringDictionary queryStringParameters, StringBuilder urlBuilder)
        {
            if (queryStringParameters != null && queryStringParameters.Count > 0)
            {
                urlBuilder.Append('?');
                int i = 0;
                foreach (string key in queryStringParameters.Keys)
                {
                    if (i > 0)
                    {
                        urlBuilder.Append('&');
                    }

                    urlBuilder.Append(key);
                    urlBuilder.Append('=');
                    urlBuilder.Append(queryStringParameters[key]);
                    i++;
                }
            }
        }

        /// <summary>
        /// Same layout as AppenedQueryStringParameters, but each value passes through
        /// Server.UrlEncode, so "a b" becomes "a+b"; keys are appended as they are. A null or empty
        /// dictionary appends nothing, not even '?'.
        /// </summary>
        private static void AppenedParameters(StringDictionary queryStringParameters, StringBuilder urlBuilder)
        {
            if (queryStringParameters != null && queryStringParameters.Count > 0)
            {
                urlBuilder.Append('?');
                int i = 0;
                foreach (string key in queryStringParameters.Keys)
                {
                    if (i > 0)
                    {
                        urlBuilder.Append('&');
                    }

                    urlBuilder.Append(key);
                    urlBuilder.Append('=');
                    urlBuilder.Append(HttpContext.Current.Server.UrlEncode(queryStringParameters[key]));
                    i++;
                }
            }
        }


        /// <summary>
        /// Has three paths. An explicit subHomeEntity gives "/prefix/name/" using that sub-home's
        /// own site. Otherwise a "shid" value in the current request's query string picks the
        /// sub-home. Failing that, a Category FixedUrl is matched against the current site's
        /// enabled sub-homes. The last two paths append "/prefix/name" with no trailing slash.
        /// </summary>
        private static void AppenedSubHomePrifix(int? currentSiteId, StringBuilder urlBuilder, FixedUrl fixedUrl, SubHome subHomeEntity)
        {
            if (subHomeEntity != null)
            {
                CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
                SiteService siteService = ServiceFactory.CreateService<SiteService>();
                SiteParameter subHomePrefix = siteService.GetSiteParameter(subHomeEntity.SiteId, ParameterType.SubHomePrefix);
                urlBuilder.Append('/');
                urlBuilder.Append(subHomePrefix.ParameterValue);
                urlBuilder.Append('/');
                urlBuilder.Append(subHomeEntity.Name);
                urlBuilder.Append('/');
            }
            else
            {
                if (!string.IsNullOrEmpty(HttpContext.Current.Request.QueryString["shid"]))
                {
                    // int.Parse throws on a non-numeric shid, so a malformed query string surfaces
                    // as an exception during URL generation.
                    int subHomeId = int.Parse(HttpContext.Current.Request.QueryString["shid"], CultureInfo.InvariantCulture);
                    CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
                    SiteService siteService = ServiceFactory.CreateService<SiteService>();
                    SubHome subHome = categoryService.GetSubHomebyId(subHomeId);
                    if (subHome != null)
                    {
                        SiteParameter subHomePrefix = siteService.GetSiteParameter(currentSiteId.Value, ParameterType.SubHomePrefix);
                        // A missing SubHomePrefix parameter means no segment is added on this
                        // path.
                        if (subHomePrefix != null)
                        {
                            urlBuilder.Append('/');
                            urlBuilder.Append(subHomePrefix.ParameterValue);
                            urlBuilder.Append('/');
                            urlBuilder.Append(subHome.Name);
                        }
                    }
                }
                else
                {
                    // Without shid, only Category content can gain a prefix: the first enabled
                    // sub-home of the current site whose CategoryId equals the FixedUrl's
                    // ContentId.
                    if (fixedUrl.ContentType == ContentType.Category)
                    {
                        SiteService siteService = ServiceFactory.CreateService<SiteService>();
                        SubHome currentFixedUrlSubHome = ServiceFactory.CreateService<CategoryService>().GetEnabledSubHomesBySiteId(currentSiteId.Value).FirstOrDefault(s => s.CategoryId == fixedUrl.ContentId);
                        if (currentFixedUrlSubHome != null)
                        {
                            SiteParameter subHomePrefix = siteService.GetSiteParameter(currentSiteId.Value, ParameterType.SubHomePrefix);
                            urlBuilder.Append('/');
                            urlBuilder.Append(subHomePrefix.ParameterValue);
                            urlBuilder.Append('/');
                            urlBuilder.Append(currentFixedUrlSubHome.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns only the "/prefix/name/" segment for the given sub-home, with no host or
        /// application path. subHome must be non-null, since the fallback paths read currentSiteId
        /// and fixedUrl, both null here.
        /// </summary>
        public static string GenerateNavigateUrl(SubHome subHome)
        {
            StringBuilder urlBuilder = new StringBuilder();
            AppenedSubHomePrifix(null, urlBuilder, null, subHome);
            return urlBuilder.ToString();
        }

        /// <summary>
        /// The Full branch takes the host from the page's FixedUrl SiteId, so siteId only selects
        /// which site's page named pageName is looked up.
        /// </summary>
        public static string GenerateFullNavigateUrl(string pageName, StringDictionary queryStringParameters, int siteId)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            Page staticPage = siteService.GetPage(siteId, pageName);
            FixedUrl fixedUrl = siteService.GetFixedUrl(ContentType.Page, staticPage.Id);
            return GenerateNavigateUrl(fixedUrl, UrlType.Full, queryStringParameters, siteId, true);
        }

        internal static string GetHorizontalMatrixUrl(int siteId, string allProductIds, string compareProdQueryParam)
        {
            StringBuilder urlBuilder = new StringBuilder();
            // The comparison page is found by name on siteId and turned into a navigate URL with
            // the sub-home prefix enabled. Then "Compare/?" plus the named parameter and the raw
            // id list is appended; for example, parameter "p" and ids "1,2" add "Compare/?p=1,2".
            int pageId = ServiceFactory.CreateService<PageService>().GetPageIdForSiteByName(siteId, "HorizontalMatrix");

            urlBuilder.Append(GenerateNavigateUrl(ContentType.Page, pageId, siteId));
            urlBuilder.Append("Compare/?").Append(compareProdQueryParam).Append("=").Append(allProductIds);

            return urlBuilder.ToString();
        }
        
        /// <summary>
        /// Review Form sayfasina serbest bicimde istenilen siteden ulasilabilmesini saglar.
        /// </summary>
        /// <param name="siteId">Sitenin Id'si.</param>
        /// <param name="reviewTypeId">Inceleme Turu Id'si</param>
        /// <returns></returns>
        public static string GetReviewFormPageUrl(int siteId, int reviewTypeId)
        {
            StringDictionary queryStringParameters = new StringDictionary();
            StringBuilder urlBuilder = new StringBuilder();
            string typeParameterKey = "cid"; //Inceleme turu Parametresinin anahtarı.

            queryStringParameters.Add(typeParameterKey, reviewTypeId.ToString(CultureInfo.InvariantCulture));

            // Starts from the absolute ReviewForm URL, then adds the review type id as "cid"
            // without encoding.
            urlBuilder.Append(GetPublicPageUrl(siteId, "ReviewForm"));

            AppenedQueryStringParameters(queryStringParameters, urlBuilder);
            return urlBuilder.ToString();
        }

        /// <summary>
        /// Looks up the named page on siteId and returns its FixedUrl's absolute URL on the owning
        /// site's host, with no parameters.
        /// </summary>
        public static string GetPublicPageUrl(int siteId, string pageName)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            StringBuilder urlBuilder = new StringBuilder();

            Page page = siteService.GetPage(siteId, pageName);
            FixedUrl pageFixedUrl = siteService.GetFixedUrl(ContentType.Page, page.Id);

            urlBuilder.Append(GetSiteUrl(pageFixedUrl.SiteId));
            urlBuilder.Append(pageFixedUrl.Url);

            return urlBuilder.ToString();
        }
        /// <summary>
        /// Copies url unchanged and adds the encoded parameters after '?'. A null or empty
        /// dictionary returns url as given.
        /// </summary>
        public static string AppendParametersToUrl(string url, StringDictionary queryStringParameters)
        {
            StringBuilder urlBuilder = new StringBuilder();
            urlBuilder.Append(url);
            AppenedParameters(queryStringParameters, urlBuilder);
            return urlBuilder.ToString();
        }

        /// <summary>
        /// Absolute URLs count as local when their host, or host:port, matches one of siteId's
        /// alias names. Relative URLs must start with a single '/' not followed by '/' or '\\', or
        /// with "~/". So "/a" and "~/a" pass, while "//a", "/\\a" and "a/b" fail. Null or empty
        /// input returns false.
        /// </summary>
        public static bool IsLocalUrl(string url, int siteId)
        {
            Uri returnUri;
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            SiteService siteService = ServiceFactory.CreateService<SiteService>();

            if (Uri.TryCreate(url, UriKind.Absolute, out returnUri) && returnUri.IsAbsoluteUri)
            {
                // url is absolute - does it point to this application?
                HttpAliasCollection httpAliases = siteService.GetHttpAliasCollectionBySiteId(siteId);
                // Uri.Port is the scheme's default when the URL names no port, so an https URL
                // without one is compared as host:443.
                string returnUrlWithPort = string.Format("{0}:{1}", returnUri.Host, returnUri.Port);
                return httpAliases.Any(i => i.HttpAliasName == returnUri.Host || i.HttpAliasName == returnUrlWithPort);
            }

            // Otherwise url is relative
            return ((url[0] == '/') && ((url.Length == 1 || ((url[1] != '/') && (url[1] != '\\')))) ||
                    ((url.Length > 1) && (url[0] == '~') && (url[1] == '/')));
        }

        #endregion

    }
}

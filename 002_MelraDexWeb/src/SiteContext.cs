namespace MelraDex.Web
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Text;
    using System.Web;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Services;
    using MelraDex.Web.Rewriter;

    /// <summary>
    /// The state of one request to a hosted site. ContextHandler creates it once the site is known;
    /// it is kept in HttpContext.Items, so it lasts for the current request only, and the later
    /// handlers, pages and controls read and fill it.
    /// </summary>
    public class SiteContext
    {
        /// <summary>
        /// Key for the site context in HttpContext items
        /// </summary>
        private const string SiteContextKey = "SiteContext";

        private readonly StringBuilder _unhandledUrlPart;
        private readonly NameValueCollection _queryStringParameters = new NameValueCollection();
        private PageCollection _pages;
        private string _cacheRandomKey;

        private SiteContext(Site site)
        {
            this.Site = site;

            // Starts as the whole request path, host included ("host/en/products/x"); ContextHandler
            // removes the matched alias and the handlers remove what they consume.
            this._unhandledUrlPart = new StringBuilder(UrlRewriter.GetFormattedRequestPath());
        }

        /// <summary>
        /// Creates the context of the current request for the given site.
        /// </summary>
        /// <param name="site">The site matched by the request.</param>
        public static void Create(Site site)
        {
            HttpContext.Current.Items[SiteContextKey] = new SiteContext(site);
        }

        /// <summary>
        /// Current site context; null outside a request or before ContextHandler has run.
        /// </summary>
        public static SiteContext Current
        {
            get
            {
                SiteContext siteContext = null;
                if (HttpContext.Current != null)
                {
                    siteContext = HttpContext.Current.Items[SiteContextKey] as SiteContext;
                }

                return siteContext;
            }
        }

        public Site Site { get; private set; }

        /// <summary>
        /// The site alias the request matched, e.g. "www.example.com" or "www.example.com/en".
        /// </summary>
        public string HttpAlias { get; set; }

        /// <summary>
        /// The part of the request path no handler has consumed yet.
        /// </summary>
        public StringBuilder UnhandledUrlPart
        {
            get { return this._unhandledUrlPart; }
        }

        /// <summary>
        /// The absolute url as requested.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// The requested url up to and including the matched alias.
        /// </summary>
        public Uri BaseUrl { get; set; }

        /// <summary>
        /// The query string of the request (with its leading "?"), kept before the url is rewritten.
        /// </summary>
        public string QueryString { get; set; }

        /// <summary>
        /// Values set by handlers (such as shid) that are added to the query string of the
        /// rewritten url.
        /// </summary>
        public NameValueCollection QueryStringParameters
        {
            get { return this._queryStringParameters; }
        }

        public FixedUrl FixedUrl { get; set; }

        public string CanonicalTag { get; set; }

        public User CurrentUser { get; set; }

        /// <summary>
        /// The page chosen by LoadPage.
        /// </summary>
        public Page CurrentPage { get; private set; }

        /// <summary>
        /// The access code the forbidden page shows to a blocked visitor.
        /// </summary>
        public string RequestInfoAccessCode { get; set; }

        public string Description { get; set; }

        public string HeaderTitle { get; set; }

        /// <summary>
        /// Set by a page that shows its own header title.
        /// </summary>
        public bool HeaderTitleExist { get; set; }

        /// <summary>
        /// Dependent modules of the current page, keyed by module (instance) id.
        /// </summary>
        public Dictionary<int, ModuleDependencyInformation> ModuleDependencyInformation { get; set; }

        /// <summary>
        /// All pages of the site, read once per request.
        /// </summary>
        public PageCollection Pages
        {
            get
            {
                if (this._pages == null)
                {
                    this._pages = ServiceFactory.CreateService<PageService>().GetPagesBySiteId(this.Site.Id);
                }

                return this._pages;
            }
        }

        /// <summary>
        /// The application's cache random key; it goes into the combined script and style urls so
        /// that they change when the key changes.
        /// </summary>
        public string CacheRandomKey
        {
            get
            {
                if (this._cacheRandomKey == null)
                {
                    this._cacheRandomKey = ServiceFactory.CreateService<ApplicationService>().GetCacheRandomKey();
                }

                return this._cacheRandomKey;
            }
        }

        /// <summary>
        /// Makes the given page the page of the current request.
        /// </summary>
        /// <param name="pageId">The page id.</param>
        public void LoadPage(int pageId)
        {
            this.CurrentPage = ServiceFactory.CreateService<PageService>().GetPage(pageId);
        }
    }
}

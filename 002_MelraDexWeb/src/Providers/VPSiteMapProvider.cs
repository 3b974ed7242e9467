/*
 * Provides an ASP.NET site map that serves many sites from one provider instance. Each call reads
 * the current site id from SiteContext and delegates to a SiteMapBuilder for that site, created on
 * first use and kept in a dictionary guarded by a lock. A builder builds its tree once, lazily,
 * from SiteContext.Current.Pages. It places enabled top-level pages under a synthetic "SiteRoot"
 * node, then adds their enabled descendants recursively, indexing nodes by key, by parent and by
 * upper-cased URL. RemoveBuilder and ClearBuilders drop cached builders so the next request builds
 * a fresh map.
 */
namespace MelraDex.Web.Providers
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Security.Permissions;
    using System.Web;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Services;
    using MelraDex.Core.Web;

    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class VPSiteMapProvider : System.Web.SiteMapProvider
    {
        /// <summary>
        /// Held locally so RootProvider can walk up the provider chain.
        /// </summary>
        private SiteMapProvider _parentSiteMapProvider;
        /// <summary>
        /// Site id to that site's builder; one builder per site seen since the last clear.
        /// </summary>
        private Dictionary<int, SiteMapBuilder> _builders;
        private object _syncLock = new object();

        public VPSiteMapProvider()
            : base()
        {
            this._builders = new Dictionary<int, SiteMapBuilder>();
        }

        public override System.Web.SiteMapNode CurrentNode
        {
            get
            {
                return this.GetCurrentBuilder().CurrentNode;
            }
        }

        public override System.Web.SiteMapNode RootNode
        {
            get
            {
                return this.GetCurrentBuilder().RootNode;
            }
        }

        public override System.Web.SiteMapProvider ParentProvider
        {
            get
            {
                return this._parentSiteMapProvider;
            }
            set
            {
                this._parentSiteMapProvider = value;
            }
        }

        public override System.Web.SiteMapProvider RootProvider
        {
            get
            {
                // Walks up recursively until it reaches a provider with no parent; a provider with
                // no parent returns itself.
                if (this.ParentProvider != null)
                {
                    return this.ParentProvider.RootProvider;
                }
                else
                {
                    return this;
                }
            }
        }

        public override System.Web.SiteMapNode FindSiteMapNode(string rawUrl)
        {
            return this.GetCurrentBuilder().FindSiteMapNode(rawUrl);
        }

        public override System.Web.SiteMapNode FindSiteMapNodeFromKey(string key)
        {
            return this.GetCurrentBuilder().FindSiteMapNodeFromKey(key);
        }

        public override System.Web.SiteMapNodeCollection GetChildNodes(System.Web.SiteMapNode node)
        {
            return this.GetCurrentBuilder().GetChildNodes(node);
        }

        protected override System.Web.SiteMapNode GetRootNodeCore()
        {
            return this.GetCurrentBuilder().RootNode;
        }

        public override System.Web.SiteMapNode GetParentNode(System.Web.SiteMapNode node)
        {
            return this.GetCurrentBuilder().GetParentNode(node);
        }

        public override void Initialize(string name, NameValueCollection attributes)
        {
            // No custom configuration is read, and the attributes only reach the base class.
            base.Initialize(name, attributes);
        }

        private SiteMapBuilder GetCurrentBuilder()
        {
            SiteMapBuilder builder;

            // The site id is read outside the lock, so each call resolves the builder for
            // whichever site the current request belongs to.
            var siteId = SiteContext.Current.Site.Id;
            // Reads and adds both happen under the lock.
            lock (this._syncLock)
            {
                if (this._builders.ContainsKey(siteId))
                {
                    builder = this._builders[siteId];
                }
                else
                {
                    // The new builder is still empty, because its tree is built on first member
                    // access rather than here, so the provider lock is held only briefly.
                    this._builders.Add(siteId, new SiteMapBuilder(this));
                    builder = this._builders[siteId];
                }
            }

            return builder;
        }

        /// <summary>
        /// Removing an id that has no builder does nothing, and the next request for that site
        /// creates a new builder.
        /// </summary>
        public void RemoveBuilder(int siteId)
        {
            lock (this._syncLock)
            {
                if (this._builders.ContainsKey(siteId))
                {
                    this._builders.Remove(siteId);
                }
            }
        }

        /// <summary>
        /// Note : Calls should be made only during cache clearing.
        /// </summary>
        public void ClearBuilders()
        {
            lock (this._syncLock)
            {
                this._builders.Clear();
            }
        }
    }

    /// <summary>
    /// Every public member calls BuildSiteMap first, so the three dictionaries exist before any
    /// lookup.
    /// </summary>
    public class SiteMapBuilder
    {
        /// <summary>
        /// A null value means the map is not built yet, and volatile makes the assignment after the
        /// build visible to other threads.
        /// </summary>
        private volatile System.Web.SiteMapNode _rootNode;
        /// <summary>
        /// Node key, which is the page name, mapped to its node.
        /// </summary>
        private Dictionary<string, System.Web.SiteMapNode> _siteMapNodes;
        /// <summary>
        /// Child node key mapped to its parent node. Top-level pages map to the synthetic SiteRoot
        /// node.
        /// </summary>
        private Dictionary<string, System.Web.SiteMapNode> _childParentRelationship;
        /// <summary>
        /// Upper-cased navigate URL mapped to its node.
        /// </summary>
        private Dictionary<string, System.Web.SiteMapNode> _urlSitemapNodeRelationShip;
        private SiteMapProvider _provider;
        private object _builderLock = new object();

        public SiteMapBuilder(SiteMapProvider provider)
        {
            this._provider = provider;
        }

        public System.Web.SiteMapNode CurrentNode
        {
            get
            {
                this.BuildSiteMap();

                var siteContext = SiteContext.Current;
                if (siteContext != null)
                {
                    var pageName = siteContext.CurrentPage.Name;

                    // This works because GetNode uses page.Name as the node key.
                    return this._siteMapNodes[pageName];
                }

                throw new System.InvalidOperationException("SiteContext.Current is Invalid");
            }
        }

        public System.Web.SiteMapNode RootNode
        {
            get
            {
                this.BuildSiteMap();
                return this._rootNode;
            }
        }

        public System.Web.SiteMapNode FindSiteMapNode(string rawUrl)
        {
            this.BuildSiteMap();

            // The raw URL is looked up in the URL dictionary; unknown URLs give null.
            System.Web.SiteMapNode urlNode;
            // Upper-casing matches how keys are stored in AddNodes, which makes URL lookup
            // case-insensitive.
            this._urlSitemapNodeRelationShip.TryGetValue(rawUrl.ToUpperInvariant(), out urlNode);
            return urlNode;
        }

        public System.Web.SiteMapNode FindSiteMapNodeFromKey(string key)
        {
            this.BuildSiteMap();
            return this._siteMapNodes[key];
        }

        public System.Web.SiteMapNodeCollection GetChildNodes(System.Web.SiteMapNode node)
        {
            this.BuildSiteMap();
            var childNodeCollection = new System.Web.SiteMapNodeCollection();

            // Scans every relationship, so the cost grows with the page count, and the children
            // come back in dictionary enumeration order.
            foreach (var keyValuePair in this._childParentRelationship)
            {
                if (keyValuePair.Value.Key == node.Key)
                {
                    childNodeCollection.Add(this._siteMapNodes[keyValuePair.Key]);
                }
            }

            return childNodeCollection;
        }

        protected System.Web.SiteMapNode GetRootNodeCore()
        {
            this.BuildSiteMap();
            return this._rootNode;
        }

        public System.Web.SiteMapNode GetParentNode(System.Web.SiteMapNode node)
        {
            this.BuildSiteMap();
            System.Web.SiteMapNode parentNode = null;

            if (this._childParentRelationship.ContainsKey(node.Key))
            {
                parentNode = this._childParentRelationship[node.Key];
                // Top-level pages have SiteRoot as their recorded parent, which is reported as
                // null so they appear to have no parent.
                if (parentNode == this.RootNode)
                {
                    parentNode = null;
                }
            }

            return parentNode;
        }

        public SiteMapNode BuildSiteMap()
        {
            // The root node is published only after the dictionaries fill, so a thread seeing it
            // non-null reads a complete map.
            if (this._rootNode == null)
            {
                lock (this._builderLock)
                {
                    //double lock
                    if (this._rootNode == null)
                    {
                        this._siteMapNodes = new Dictionary<string, System.Web.SiteMapNode>();
                        this._childParentRelationship = new Dictionary<string, System.Web.SiteMapNode>();
                        this._urlSitemapNodeRelationShip = new Dictionary<string, System.Web.SiteMapNode>();
                        // The synthetic root is never added to any dictionary, so it cannot be
                        // found by key or URL.
                        var rootNode = new VPSiteMapNode(this._provider, "SiteRoot");

                        var allPages = SiteContext.Current.Pages;
                        // Only enabled pages are added. A disabled page also hides its whole
                        // subtree, because recursion only descends from pages that were added.
                        var pages = from p in allPages where (p.ParentPageId == null) && p.Enabled == true select p;

                        this.AddNodes(pages, allPages, rootNode);
                        // Assigned last so the map becomes visible only once it is complete.
                        this._rootNode = rootNode;
                    }
                }
            }

            return this._rootNode;
        }

        private void AddNodes(IEnumerable<Page> pages, PageCollection allPages, System.Web.SiteMapNode parent)
        {
            foreach (var page in pages)
            {
                var childNode = this.GetNode(page);

                // Dictionary.Add throws on a duplicate key, so page names, and navigate URLs
                // compared case-insensitively, must be unique within a site for the build to
                // succeed.
                this._siteMapNodes.Add(childNode.Key, childNode);
                this._childParentRelationship.Add(childNode.Key, parent);
                this._urlSitemapNodeRelationShip.Add(childNode.Url.ToUpperInvariant(), childNode);

                // Each level scans the full page collection again to find the enabled children of
                // this page.
                var childPages = from p in allPages where p.ParentPageId == page.Id && p.Enabled == true select p;
                this.AddNodes(childPages, allPages, childNode);
            }
        }

        private VPSiteMapNode GetNode(Page page)
        {
            // The generated URL becomes both the node's Url and its NavigateUrl.
            var navigateUrl = UrlProvider.GenerateNavigateUrl(ContentType.Page, page.Id, SiteContext.Current.Site.Id, false);

            var node = new VPSiteMapNode(this._provider, page.Name, navigateUrl, page.Title);

            node.PageId = page.Id;

            // PredefinedPageId stays null when the page has none.
            if (page.PredefinedPageId.HasValue)
            {
                node.PredefinedPageId = page.PredefinedPageId.Value;
            }

            node.PageName = page.Name;
            node.ParentPageId = page.ParentPageId;
            node.Navigable = page.Navigable;
            // Visibility is the inverse of the page's Hidden flag.
            node.Visible = !page.Hidden;
            node.LogIntoView = page.LogIntoView;
            node.NavigateUrl = navigateUrl;
            node.NavigationTitle = page.NavigationTitle;

            return node;
        }
    }

    /// <summary>
    /// Carries page fields on the node so site map consumers can read them without loading the page
    /// again.
    /// </summary>
    public class VPSiteMapNode : SiteMapNode
    {
        public VPSiteMapNode(System.Web.SiteMapProvider provider, string key)
            : base(provider, key)
        {
        }

        public VPSiteMapNode(System.Web.SiteMapProvider provider, string key, string url, string title)
            : base(provider, key, url, title)
        {
        }

        public int PageId { get; set; }

        public int? PredefinedPageId { get; set; }

        public string PageName { get; set; }

        public int? ParentPageId { get; set; }

        public string NavigateUrl { get; set; }

        public bool Navigable { get; set; }

        public bool Visible { get; set; }

        public bool LogIntoView { get; set; }

        public string NavigationTitle { get; set; }
    }
}

namespace MelraDex.Web.Rewriter
{
    using System.Collections.Generic;

    #region Using Directives
    #endregion

    /// <summary>
    /// Runs the handlers in order and stops at the first that claims the request.
    /// </summary>
    public class HandlerChain
    {
        #region Public Methods

        public void Handle()
        {
            var handlers = this.GetHandlers();

            // Handlers that return false may still change SiteContext, as HomePageHandler does, so
            // later handlers depend on earlier ones.
            foreach (IHandler handler in handlers)
            {
                bool handlerSuccessful = handler.Handle();
                if (handlerSuccessful)
                {
                    break;
                }
            }
        }
        #endregion Public Methods

        public List<IHandler> GetHandlers()
        {
            // the order that handlers are added is important
            // be careful when making changes, everything will be affected (probably)
            var handlers = new List<IHandler>
            {
                new SkipHandler(),
                new ApplicationOfflineHandler(),
                new VerboseHandler(),
                new ContextHandler(),
                new WwwHandler(),
                new SpecialHandler(),
                new RobotsHandler(),
                new SiteMapHandler(),
                new DocumentHandler(),
                new SubhomeHandler(),
                new HomePageHandler(),
                new UserDataHandler(),
                new PasswordProtectedFixedUrlHandler(),
                new UserAuthenticationHandler(),
                new CustomQueryParameterHandler(),
                new FixedUrlHandler(),
                new DisabledContentHandler(),
                // must go after page context, subhome, and user handlers to prevent deep crashes when indexed by Google
                new SpiderManagementHandler(), 
                new AsmxHandler(),
                new AshxHandler(),
                new ComparePageHandler(),
                new FixedGuidedBrowseHandler(),
                new GuidedBrowseHandler(),
                new ParameterizedFixedUrlHandler(),
                new BehindLeadHandler(),
                new BehindLoginHandler(),
                // must go after fixedurl handlers
                new RewriteHandler(),
                new CrossSiteContentHandler(),
                // after rewrite handler, legacy url handler, vanity url handler
                new LegacyUrlHandler(),
                new VanityUrlHandler(),
                new DefaultHandler()
                // LAST! if nothing else works
            };
            return handlers;
        }
    }
}

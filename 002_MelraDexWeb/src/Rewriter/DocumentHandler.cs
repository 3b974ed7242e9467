/*
 * Sends any request whose path ends in ".pdf", in any letter case, to DocumentHandler.ashx and
 * stops the chain; other requests pass through.
 */
namespace MelraDex.Web.Rewriter
{
    using System;
    using System.Web;

    #region Using Directives
    #endregion

    public class DocumentHandler : IHandler
    {
        #region Public Methods

        public bool Handle()
        {
            bool handled = false;
            if (HttpContext.Current.Request.Url.LocalPath.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
            {
                handled = true;
                // False leaves the client path unchanged, so relative links still resolve against
                // the original URL.
                HttpContext.Current.RewritePath("~/Handlers/DocumentHandler.ashx", false);
            }

            return handled;
        }
        #endregion Public Methods
    }
}

namespace MelraDex.Web.Rewriter
{
    using System.Web;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;
    using MelraDex.Core.Services;

    public class WwwHandler : IHandler
    {
        public bool Handle()
        {
            // default result
            bool isHandled = false;

            var siteService = ServiceFactory.CreateService<SiteService>();

            if (SiteContext.Current != null)
            {
                // check whether the site enforces www urls
                var enforceWwwParameter = siteService.GetSiteParameter(SiteContext.Current.Site.Id, ParameterType.SiteUrlStartWithWww);

                // true.ToString() is "True", and string equality is case-sensitive, so a stored
                // value of "true" does not trigger the redirect.
                if (enforceWwwParameter != null && enforceWwwParameter.ParameterValue == true.ToString() && !HttpContext.Current.Request.Url.AbsoluteUri.ToLowerInvariant().Contains("://www."))
                {
                    // need to redirect
                    isHandled = true;
                    UrlRewriter.Redirect(HttpContext.Current.Request.Url.AbsoluteUri.Replace("://", "://www."));
                }
            }

            return isHandled;
        }
    }
}

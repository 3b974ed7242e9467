/*
 * When the unhandled path is empty or "/" and the site has a homepage, sets
 * SiteContext.Current.FixedUrl to the homepage's fixed URL and consumes the slug. It always
 * returns false, so it only prepares the context. FixedUrlHandler later sees an empty slug and
 * leaves this FixedUrl in place.
 */
namespace MelraDex.Web.Rewriter
{
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Services;

    #region Using Directives
    #endregion

    public class HomePageHandler : IHandler
    {
        #region Public Methods

        public bool Handle()
        {
            var urlSlug = SiteContext.Current.UnhandledUrlPart.ToString();
            if (string.IsNullOrEmpty(urlSlug) || urlSlug == "/")
            {
                if (SiteContext.Current.Site.HomepageId.HasValue)
                {
                    var contentId = SiteContext.Current.Site.HomepageId.Value;

                    var fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
                    var fixedUrl = fixedUrlService.GetFixedUrl(ContentType.Page, contentId);

                    SiteContext.Current.FixedUrl = fixedUrl;

                    if (!string.IsNullOrEmpty(urlSlug))
                    {
                        // Only the "/" case has anything to remove.
                        SiteContext.Current.UnhandledUrlPart.Remove(0, urlSlug.Length);
                    }
                }
            }

            return false;
        }
        #endregion Public Methods
    }
}

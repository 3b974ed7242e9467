/*
 * Resolves the unhandled part of the request URL as a vanity short URL for the current site. When
 * an enabled match exists, it queues a page view record through the messaging service with the
 * site, the VanityUrl content type, the vanity id and the client IP. It then issues a 301 redirect
 * to the target and reports the request as handled. Otherwise it returns false so later handlers
 * can process the request.
 */
namespace MelraDex.Web.Rewriter
{
    using System.Web;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Helpers;
    using MelraDex.Core.Services;

    public class VanityUrlHandler : IHandler
    {
        public bool Handle()
        {
            // default result
            bool isHandled = false;

            // the requested short url
            var vanityShortUrl = SiteContext.Current.UnhandledUrlPart.ToString();
            
            // get the counterpart
            var vanityUrl = ServiceFactory.CreateService<FixedUrlService>().GetVanityUrlBySiteIdAndShortUrl(SiteContext.Current.Site.Id, vanityShortUrl);

            if (vanityUrl != null && vanityUrl.Enabled)
            {
                // add log entry here
                var pageView = new ContentPageView();

                pageView.SiteId = SiteContext.Current.Site.Id;
                pageView.ContentTypeId = ContentType.VanityUrl;
                pageView.ContentId = vanityUrl.Id;

                pageView.IP = IPAddressHelper.GetRequestIP(HttpContext.Current.Request);
                // The numeric form of the address is derived from the same IP string stored just
                // above.
                pageView.IPNumeric = IPAddressHelper.IPAddressToNumber(pageView.IP);

                // make it enabled always!
                pageView.Enabled = true;

                var messaging = ServiceFactory.CreateService<MessagingService>();
                // The view is queued before the redirect because Redirect ends the response.
                messaging.QueueContentPageViewDetails(pageView);

                // handle the request
                UrlRewriter.Redirect(vanityUrl.RedirectUrl);
                isHandled = true;
            }
            
            return isHandled;
        }
    }
}

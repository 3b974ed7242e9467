/*
 * Looks up a fixed URL for the part of the request URL not yet handled. If that fixed URL has a
 * non-empty Password setting for the current site, and the visitor has not been authenticated
 * against it, the handler serves the PasswordProtected page with fuid naming the protected fixed
 * URL. Otherwise the request is left unhandled.
 */
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Web.Rewriter
{
    public class PasswordProtectedFixedUrlHandler : IHandler
    {
		public bool Handle()
		{
			bool handled = false;

			FixedUrlService fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
			FixedUrl fixedUrl = null;
			string urlPart = SiteContext.Current.UnhandledUrlPart.ToString();
			// An empty remaining URL part skips the lookup and leaves the request unhandled.
			if (!string.IsNullOrEmpty(urlPart))
			{
				fixedUrl = fixedUrlService.GetFixedUrl(urlPart);
			}

			if(fixedUrl != null)
			{
				FixedUrlSetting fixedUrlSetting = fixedUrlService.GetFixedUrlSettingByFixedUrlIdAndSettingKey(fixedUrl.Id, "Password", SiteContext.Current.Site.Id);
				// A missing or empty Password setting turns protection off; an authenticated
				// visitor also passes through.
				if(fixedUrlSetting!=null && !string.IsNullOrEmpty(fixedUrlSetting.FixedUrlSettingValue) && !new SecurityManager().AuthenticateFixedUrlPassword(fixedUrl.Id, fixedUrlSetting.FixedUrlSettingValue))
				{
					int pageId = ServiceFactory.CreateService<PageService>().GetPageIdForSiteByName(SiteContext.Current.Site.Id, "PasswordProtected");
					FixedUrl fixedUrlForPage = fixedUrlService.GetFixedUrl(ContentType.Page, pageId);

					NameValueCollection queryString = new NameValueCollection
					                                  	{
					                                  		{"fuid", fixedUrl.Id.ToString(CultureInfo.InvariantCulture)}
					                                  	};

					SiteContext.Current.LoadPage(fixedUrlForPage.PageId);
					UrlRewriter.RewriteUrl(fixedUrlForPage, queryString);
					
					handled = true;
				}
			}
			return handled;
		}
	}
}

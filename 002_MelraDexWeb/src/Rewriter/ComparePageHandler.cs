/*
 * Serves any path containing /compare/ (case-insensitive) with the HorizontalMatrix page, loading
 * it into the site context and rewriting with the request's own query string.
 */
namespace MelraDex.Web.Rewriter
{
	using System.Web;

	public class ComparePageHandler : IHandler
	{
		public bool Handle()
		{
			bool handled = false;			

			if(HttpContext.Current.Request.Url.LocalPath.ToLowerInvariant().Contains("/compare/"))
			{
				var pageId = Core.Services.ServiceFactory.CreateService<Core.Services.PageService>().GetPageIdForSiteByName(SiteContext.Current.Site.Id, "HorizontalMatrix");
				handled = true;
				SiteContext.Current.LoadPage(pageId);

				UrlRewriter.RewriteUrl(HttpContext.Current.Request.QueryString);
			}		

			return handled;
		}
	}
}

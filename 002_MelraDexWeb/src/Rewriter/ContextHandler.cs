/*
 * Resolves the site for the request and creates a cache context keyed by the site id. If the
 * site's offline parameter parses as true, it writes the offline message. A disabled site is
 * redirected away. Otherwise it creates the SiteContext with the matched alias, full request URL
 * and base URL. With no matching site, .asmx paths are reported handled and all other paths throw
 * SiteNotFoundException. Any path containing externallink is reported handled as well.
 */
using System;
using System.Globalization;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Web;

namespace MelraDex.Web.Rewriter
{
    public class ContextHandler : IHandler
    {
		public bool Handle()
		{
			bool handled = false;			
			var path = System.Web.HttpContext.Current.Request.Url.LocalPath.ToLowerInvariant();

			SiteInformation siteInformation = UrlRewriter.GetCurrentSiteInformation();
			if (siteInformation != null)
			{
				Core.Caching.CacheContext.Create(siteInformation.Site.Id.ToString(CultureInfo.InvariantCulture));
				if(siteInformation.Site.Enabled)
				{
					var siteMaintenanceParameter = Core.Services.ServiceFactory.CreateService<Core.Services.SiteService>()
						.GetSiteParameter(siteInformation.Site.Id, Core.Data.Entities.ParameterType.SiteParameterOffline);
					bool doMaintenance = false;
					if (siteMaintenanceParameter != null && !string.IsNullOrEmpty(siteMaintenanceParameter.ParameterValue) )
					{
						// Values other than true or false leave doMaintenance false, so the site
						// stays online.
						bool.TryParse(siteMaintenanceParameter.ParameterValue.ToLowerInvariant(), out doMaintenance);
					}

					if(doMaintenance)
					{
						handled = true;
						OfflineHelper.WriteOfflineMessage();	
					}
					else
					{
						SiteContext.Create(siteInformation.Site);

                        var httpAlias = siteInformation.MatchedHttpAlias;
						SiteContext.Current.HttpAlias = httpAlias;

						// Removes as many leading characters as the matched alias has, so an alias
						// of 12 characters drops the first 12.
						SiteContext.Current.UnhandledUrlPart.Remove(0, siteInformation.MatchedHttpAlias.Length);

						var httpRequestedAbsoluteUrl = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
						SiteContext.Current.Url = httpRequestedAbsoluteUrl;
						// Keeps the absolute URL up to and including the first occurrence of the
						// alias. When the alias follows the scheme, that leaves the scheme and
						// host and drops the path and query.
						var urlBase = httpRequestedAbsoluteUrl.Substring(0, httpRequestedAbsoluteUrl.IndexOf(httpAlias) + httpAlias.Length);
						SiteContext.Current.BaseUrl = new Uri(urlBase);
					}
				}
				else
				{
					System.Web.HttpContext.Current.Response.Redirect("http://corp.example");
				}
			}
			else
			{
				// Only .asmx paths may proceed without a configured site.
				var canExecute = path.Contains(".asmx");
				if(!canExecute)
					throw new SiteNotFoundException("No website configured at " + UrlRewriter.GetFormattedRequestPath());
				
				if(siteInformation == null)
					handled = true;
			}

			// The literal is lowercased to match the lowercased path.
			if (path.Contains("ExternalLink".ToLowerInvariant()))
			{
				handled = true;
			}
			
			return handled;
		}
	}
}

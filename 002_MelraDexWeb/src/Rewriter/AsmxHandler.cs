/*
 * Checks requests whose lowercased local path contains .asmx and returns the check's result as the
 * handled flag; other paths are unhandled. A caller passes if its address is listed in the
 * comma-separated WebServiceAllowedIPs app setting. Failing that, it passes if an absolute http or
 * https referer has an authority equal to one of the site's HTTP aliases.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;

namespace MelraDex.Web.Rewriter
{
    public class AsmxHandler : IHandler
    {
		public bool Handle()
		{
			bool handled = false;
			var path = HttpContext.Current.Request.Url.LocalPath.ToLowerInvariant();
			if (path.Contains(".asmx"))
			{
				handled = ValidateServiceRequest();
			}
			return handled;
		}

	    private bool ValidateServiceRequest()
	    {
	        // Entries are split on commas without trimming, so the setting must list addresses
	        // with no surrounding spaces.
	        var allowedIPs = ConfigurationManager.AppSettings["WebServiceAllowedIPs"].Split(',');

	        bool isValid;

	        var httpForwardedFor = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
	        if (!string.IsNullOrEmpty(httpForwardedFor))
	        {
	            //Load Balancer
	            isValid = allowedIPs.Contains(httpForwardedFor.Split(',').Last().Trim());
	        }
	        else
	        {
	            var remoteAddress = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
	            isValid = remoteAddress.Split(',').Intersect(allowedIPs).Any();
	        }

	        Uri refererUri;
	        if (!isValid && Uri.TryCreate(HttpContext.Current.Request.Headers["referer"], UriKind.Absolute, out refererUri))
	        {
	            if (refererUri.Scheme == Uri.UriSchemeHttp || refererUri.Scheme == Uri.UriSchemeHttps)
	            {
	                Core.Data.Collections.HttpAliasCollection httpAliases = Core.Services.ServiceFactory.CreateService<Core.Services.SiteService>().GetHttpAliasCollection();
	                // Authority holds the host plus any non-default port, so the alias must match
	                // including that port.
	                var clientDomain = refererUri.Authority;
	                isValid = httpAliases.Any(x => x.HttpAliasName == clientDomain);
	            }
	        }

	        return isValid;
	    }
	}
}

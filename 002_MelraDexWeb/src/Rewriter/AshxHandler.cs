/*
 * Routes requests whose lowercased path contains .ashx. Campaign handler paths are rewritten to
 * ~/Handlers/CampaignHandler.ashx with the original query string. Paths containing api.ashx are
 * left in place. Any other .ashx path is rewritten to the handler of the same file name under
 * ~/Handlers/, with its rand- and keys- path segments turned into r and key query parameters.
 * Every .ashx path is reported handled, including api.ashx where nothing is rewritten.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Web;

namespace MelraDex.Web.Rewriter
{
    public class AshxHandler : IHandler
    {
		public bool Handle()
		{
			bool handled = false;
			var path = HttpContext.Current.Request.Path.ToLowerInvariant();
			if (path.Contains(".ashx"))
			{
				if (path.Contains("campaignhandler"))
				{
					HandleCampaignRequest();
				}
				else if (!path.Contains("api.ashx"))
				{
					HandleMinifierRequest(path);
				}
				handled = true;
			}
			return handled;
		}

		public void HandleCampaignRequest()
		{
			var stringBuilder = new StringBuilder();
			stringBuilder.Append("~/Handlers/CampaignHandler.ashx");
			stringBuilder.Append(HttpContext.Current.Request.Url.Query);
			// The second argument is rebaseClientPath, passed as false so the client path is not
			// rebased onto the new location.
			HttpContext.Current.RewritePath(stringBuilder.ToString(), false);
		}

		public void HandleMinifierRequest(string path)
		{
			NameValueCollection queryStringParameters = new NameValueCollection();

			// get random param part from request path
			Regex regex = new Regex(@"/rand-([0-9]*)/", RegexOptions.IgnoreCase);
			Match match = regex.Match(path);
			if (match != null)
			{
				string randValue = match.Groups[1].Value;
				// A failed match gives an empty group value, so no r parameter is added in that
				// case.
				if (!string.IsNullOrEmpty(randValue))
				{
					queryStringParameters.Add("r", randValue);
				}
			}

			// get keys param part from request path
			StringBuilder keysBuilder = new StringBuilder();
			// Only letters and hyphens are captured, and empty pieces are skipped. For example,
			// /keys-main-ie-/ splits into main, ie and an empty string, which yields key=main.ie.
			Regex keysRegex = new Regex(@"/keys-([a-z\-]*)/", RegexOptions.IgnoreCase);
			match = keysRegex.Match(path);
			if (match != null)
			{
				string[] keys = match.Groups[1].Value.Split(new char[] { '-' });
				if (keys.Length > 0)
				{
					foreach (string key in keys)
					{
						if (!string.IsNullOrEmpty(key))
						{
							if (keysBuilder.Length > 0)
							{
								keysBuilder.Append(".");
							}
							keysBuilder.Append(key);
						}
					}
				}
			}

			// The handler name is the last path segment, so /rand-5/keys-a/x.ashx targets
			// ~/Handlers/x.ashx.
			string handlerName = Path.GetFileName(path);

			if (keysBuilder.Length > 0)
			{
				queryStringParameters.Add("key", keysBuilder.ToString());
			}

			UrlRewriter.RewriteUrl("~/Handlers/" + handlerName, queryStringParameters);
		}
	}
}

namespace MelraDex.Web.Rewriter
{
	using System;
	using System.Globalization;
	using System.Collections.Specialized;
	using System.Text;
	using System.Web;
	using MelraDex.Core.Data.CompositeEntities;
	using MelraDex.Core.Data.Entities;
	using MelraDex.Core.Services;

	/// <summary>
	/// Summary description for UrlRewriter
	/// </summary>
	public static class UrlRewriter
	{
        public const string DefaultPage = "Default.aspx";
        public const string ErrorPage = "Error.aspx";

        /// <summary>
        /// Gets the site information associated with current request.
        /// </summary>
        /// <returns><see cref="SiteInformation"/> object representing site details of the current request, or null if no site matches.</returns>
		public static SiteInformation GetCurrentSiteInformation()
		{
			var application = HttpContext.Current.ApplicationInstance;
			var reqSite = new SiteInformation();

            var fullRequestedPath = string.Empty;
            // The bare root path "/" is dropped so the alias built below is the authority alone,
            // with no trailing slash segment.
            if (application.Request.Url.AbsolutePath.ToLowerInvariant() == "/")
            {
                fullRequestedPath = application.Request.Url.Authority.ToLowerInvariant();
            }
            else
            {
                fullRequestedPath = application.Request.Url.Authority.ToLowerInvariant()
                                    + application.Request.Url.AbsolutePath.ToLowerInvariant();
            }

            // Splitting "shop.example.com/en/products" gives the authority first, then each path
            // segment in order.
            var splitPaths = fullRequestedPath.Split('/');
			Site site;
            var siteService = ServiceFactory.CreateService<SiteService>();
            // Aliases are tried from shortest to longest, so "host" wins over "host/en" when both
            // are registered; the first match returns.
            foreach (var splitPath in splitPaths)
			{
				if (string.IsNullOrEmpty(reqSite.MatchedHttpAlias))
				{
					reqSite.MatchedHttpAlias = splitPath.ToLowerInvariant();
				}
				else
				{
					reqSite.MatchedHttpAlias = reqSite.MatchedHttpAlias + "/" + splitPath.ToLowerInvariant();
				}

                site = siteService.GetSiteByHttpAlias(reqSite.MatchedHttpAlias);
				if (site != null)
				{
					reqSite.Site = site;
                    return reqSite;
				}
			}

            // Null when no prefix of the path matches any site alias; callers must handle it.
            return null;
		}

        /// <summary>
        /// Rewrites current request url.
        /// </summary>
        /// <param name="queryString">The QueryString that needs to be mapped with rewritten url.</param>
        public static void RewriteUrl(NameValueCollection queryString)
		{
			UrlRewriter.RewriteUrl(UrlRewriter.GetDefaultPageUrl(), queryString);
		}

        /// <summary>
        /// Rewrites current request.
        /// </summary>
        /// <param name="queryString">The QueryString that needs to be mapped with rewritten url.</param>
		public static void RewriteUrl(string queryString)
		{
            // Convert querystring to name-value collection
            var queryStringCollection = UrlRewriter.GetQueryStringParameters(queryString);

			UrlRewriter.RewriteUrl(UrlRewriter.GetDefaultPageUrl(), queryStringCollection);
		}

        /// <summary>
        /// Rewrites current request url mapped by fixed url and adds specified querystring parameters to it.
        /// </summary>
        /// <param name="fixedUrl">The FixedUrl object mapped to rewritten url.</param>
        /// <param name="queryString">The QueryString that needs to be mapped with rewritten url.</param>
        public static void RewriteUrl(FixedUrl fixedUrl, NameValueCollection queryString)
		{
            // Get Query string parameters of fixed url
            var fixedUrlQueryString = UrlRewriter.GetFixedUrlQueryStringParameters(fixedUrl);

            // Merge query strings
            fixedUrlQueryString = UrlRewriter.MergeQueryStringParameters(fixedUrlQueryString, queryString);

			// rewrite the url
            UrlRewriter.RewriteUrl(UrlRewriter.GetDefaultPageUrl(), fixedUrlQueryString);
		}

        /// <summary>
        /// Rewrites current request.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <param name="queryString">The query string.</param>
		public static void RewriteUrl(string url, NameValueCollection queryString)
		{
            // Keys are appended as they stand; only values are URL-encoded.
            var stringBuilder = new StringBuilder();
			stringBuilder.Append(url);

			if (queryString != null && queryString.Count > 0)
			{
				stringBuilder.Append('?');
				var index = 0;

				// For a key added more than once, the indexer returns its values comma-joined, so
				// "a=1" and "a=2" become "a=1%2c2".
				foreach (var key in queryString.AllKeys)
				{
					if (index > 0)
					{
						//separate with an ampersand
						stringBuilder.Append('&');
					}

					stringBuilder.Append(key);
					stringBuilder.Append('=');
					stringBuilder.Append(HttpContext.Current.Server.UrlEncode(queryString[key]));

					index++;
				}
			}

            // False keeps the client file path unchanged so relative links in the rewritten page
            // still resolve against the requested address.
            HttpContext.Current.RewritePath(stringBuilder.ToString(), false);
		}

        /// <summary>
        /// Converts querystring to name-value collection.
        /// </summary>
        /// <param name="queryString">The querystring.</param>
        /// <returns></returns>
		public static NameValueCollection GetQueryStringParameters(string queryString)
		{
			var queryStringColl = new NameValueCollection();

			if (!string.IsNullOrEmpty(queryString))
			{
				// Every "?" is removed, not only a leading one, so a "?" inside a value is lost.
				queryString = queryString.Replace("?", string.Empty);

				foreach (var queryStringParam in queryString.Split('&'))
				{
					if (!string.IsNullOrEmpty(queryStringParam))
					{
						var queryStringParamItems = queryStringParam.Split('=');

						// Pairs without exactly one "=" are skipped, so "flag" and "a=b=c" are
						// both dropped.
						if (queryStringParamItems.Length == 2)
						{
							queryStringColl.Add(queryStringParamItems[0], queryStringParamItems[1]);
						}
					}
				}
			}

			return queryStringColl;
		}

		/// <summary>
		/// Gets the url for the default page. The site root, followed by default page name.
		/// </summary>
		/// <returns>The url for default page.</returns>
		public static string GetDefaultPageUrl()
		{
			// An application at the site root has ApplicationPath "/", which gives
			// "//Default.aspx".
			return HttpContext.Current.Request.ApplicationPath + "/" + DefaultPage;
		}

        /// <summary>
        /// Merges query strings of destination overwriting with query string of source.
        /// </summary>
        /// <param name="destination">The destination query string.</param>
        /// <param name="source">The source query string.</param>
        /// <returns>Merged query string.</returns>
        public static NameValueCollection MergeQueryStringParameters(NameValueCollection destination, NameValueCollection source)
        {
            // Set replaces, so a key in both collections keeps the source value.
            if (source != null && source.Count > 0)
            {
                for (int i = 0; i < source.Count; i++)
                {
                    destination.Set(source.GetKey(i), source.Get(i));
                }
            }

            return destination;
        }

        /// <summary>
        /// Gets the query string parameters of specified fixed url.
        /// </summary>
        /// <param name="fixedUrl">The fixed url object.</param>
        /// <returns>Name-value collection of query string parameters of specified fixed url.</returns>
        public static NameValueCollection GetFixedUrlQueryStringParameters(FixedUrl fixedUrl)
        {
            var fixedUrlQueryString = new NameValueCollection();
            // Every fixed URL yields a pageid, even when its content type adds no content id.
            fixedUrlQueryString.Add("pageid", fixedUrl.PageId.ToString(CultureInfo.InvariantCulture));

            // Add content Id based on content type
            switch (fixedUrl.ContentType)
            {
                case ContentType.Category:
                    fixedUrlQueryString.Add("catid", fixedUrl.ContentId.ToString(CultureInfo.InvariantCulture));
                    break;
                case ContentType.Product:
                    fixedUrlQueryString.Add("pid", fixedUrl.ContentId.ToString(CultureInfo.InvariantCulture));
                    break;
                case ContentType.Article:
                    fixedUrlQueryString.Add("aid", fixedUrl.ContentId.ToString(CultureInfo.InvariantCulture));
                    break;
                case ContentType.Vendor:
                    fixedUrlQueryString.Add("vendor", fixedUrl.ContentId.ToString(CultureInfo.InvariantCulture));
                    break;
                default:
                    break;
            }

            // Parameters stored on the fixed URL are merged after the ids, so a duplicate "pageid"
            // overwrites the id value.
            fixedUrlQueryString = UrlRewriter.MergeQueryStringParameters(fixedUrlQueryString, UrlRewriter.GetQueryStringParameters(fixedUrl.QueryString));

            return fixedUrlQueryString;
        }

        /// <summary>
        /// Redirects the current request to specified redirect url.
        /// </summary>
        /// <param name="redirectUrl">The redirect url.</param>
        public static void Redirect(string redirectUrl)
        {
            var response = HttpContext.Current.Response;

            //hack for 301 redirect
            response.Status = "301 Moved Permanently";
            response.AddHeader("Location", redirectUrl);
            // End stops the request by throwing ThreadAbortException, so no code after a call to
            // Redirect runs.
            response.End();
        }

        /// <summary>
        /// Redirects the current request to specified redirect url with cache control.
        /// </summary>
        /// <param name="redirectUrl">The redirect url.</param>
        public static void RedirectWithNoCache(string redirectUrl)
        {
            var response = HttpContext.Current.Response;

            //hack for 301 redirect
            response.Status = "301 Moved Permanently";
            response.AddHeader("Location", redirectUrl);

            // cache control
            response.Cache.SetCacheability(HttpCacheability.NoCache);

            response.End();
        }

        /// <summary>
        /// Gets the formatted request path.
        /// </summary>
        /// <returns>Domain and absolute path appended together without leading protocol, in lower case.</returns>
        public static string GetFormattedRequestPath()
        {
            var formattedPath = string.Empty;
            if (HttpContext.Current.Request.Url.AbsolutePath.ToLowerInvariant() == "/")
            {
                // Unlike the path, the authority here keeps its original case until the final
                // lowercase.
                formattedPath = HttpContext.Current.Request.Url.Authority;
            }
            else
            {
                formattedPath = HttpContext.Current.Request.Url.Authority
                                 + HttpContext.Current.Request.Url.AbsolutePath;
            }

            return formattedPath.ToLowerInvariant();
        }
	}
}

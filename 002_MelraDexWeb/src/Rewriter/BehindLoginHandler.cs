/*
 * Redirects requests for article fixed URLs marked BehindLogin for the current site. An anonymous
 * visitor without an slp query key is sent to the same path with slp set to the
 * LoginPopupLoadTimeout setting, when that setting parses as an integer. Otherwise that visitor
 * goes to the LoginRegister page, with ru holding the article's URL. An authenticated visitor
 * whose request still carries slp is redirected to the same path with slp removed. Only a redirect
 * marks the request handled.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Web;

namespace MelraDex.Web.Rewriter
{
	public class BehindLoginHandler : IHandler
	{

		public bool Handle()
		{
			bool handled = false;

			var securityManager = new SecurityManager();

			var fixedUrl = SiteContext.Current.FixedUrl;
			// Only Article content is gated; other content types return unhandled.
			if (fixedUrl != null && fixedUrl.ContentType == ContentType.Article)
			{
				string url = string.Empty;

				if (!securityManager.IsAuthenticated)
				{
					// Only the BehindLogin test below is limited to the current site; the
					// LoginPopupLoadTimeout lookups read this unfiltered collection.
					FixedUrlSettingCollection fixedUrlSettingsCollection = ServiceFactory.CreateService<FixedUrlService>().GetFixedUrlSettings(fixedUrl.Id);
					if ((fixedUrlSettingsCollection.Where(f => f.SiteId == SiteContext.Current.Site.Id)
						.Any(s => s.FixedUrlSettingKey == "BehindLogin" &&
							s.FixedUrlSettingValue == "True")) &&
						!(HttpContext.Current.Request.QueryString.AllKeys.Contains("slp")))
					{
						var redirectUrl = UrlProvider.GenerateNavigateUrl(SiteContext.Current.FixedUrl, SiteContext.Current.Site.Id);
						bool loginPopupTimeoutApplied = false;
												
						if(fixedUrlSettingsCollection.Any(fus => fus.FixedUrlSettingKey == "LoginPopupLoadTimeout"))
						{
							int loginPopupTimeoutValue;
							if(int.TryParse(fixedUrlSettingsCollection.FirstOrDefault(fus => fus.FixedUrlSettingKey == "LoginPopupLoadTimeout").FixedUrlSettingValue, out loginPopupTimeoutValue))
							{
								// Keeps the request's existing query parameters and adds slp with
								// the parsed timeout, so a setting of 5 gives slp=5.
								NameValueCollection queryParameters = new NameValueCollection(HttpContext.Current.Request.QueryString);
								queryParameters.Add("slp", loginPopupTimeoutValue.ToString());

								// Uses AbsolutePath, so the query comes only from queryParameters.
								url = Navigation.BindQueryStringToUrl(HttpContext.Current.Request.Url.AbsolutePath, queryParameters);
								loginPopupTimeoutApplied = true;
							}
						}

						// A missing or non-integer timeout falls back to the login/register page.
						if(!loginPopupTimeoutApplied)
						{
							var redirectParameters = new StringDictionary();
							redirectParameters.Add("ru", redirectUrl);
							url = UrlProvider.GenerateNavigateUrl("LoginRegister", redirectParameters, SiteContext.Current.Site.Id);
						}
					}
				}
				else if (HttpContext.Current.Request.QueryString.AllKeys.Contains("slp"))
				{
					// The keys stripped once the visitor is authenticated; currently only slp.
					var queryStringKeysForBypassing = new System.Collections.Generic.List<string>();
					queryStringKeysForBypassing.Add("slp");

					var queryParameters = new NameValueCollection(HttpContext.Current.Request.QueryString);
					queryStringKeysForBypassing.ForEach(key => queryParameters.Remove(key));

					url = Navigation.BindQueryStringToUrl(HttpContext.Current.Request.Url.AbsolutePath, queryParameters);
				}

				// An empty url means no redirect applies, and the request stays unhandled.
				if (!string.IsNullOrEmpty(url))
				{
					handled = true;
					UrlRewriter.Redirect(url);
				}
			}
			return handled;
		}
	}
}

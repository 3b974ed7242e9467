/*
 * Signs in a public user from a link carrying userid, email and spkey query values, checking the
 * key as an HMAC hash with the configured secret. On failure the site's ForbiddenAccess page is
 * loaded and true is returned. On success an authentication cookie is set, and the browser is
 * redirected to the same path without the sign-in parameters, with handled left false. Requests
 * without a numeric userid are not touched.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Web.Rewriter
{
    public class UserAuthenticationHandler : IHandler
    {
        public bool Handle()
        {
            var handled = false;
            var _userService = ServiceFactory.CreateService<UserService>();

            var userId = 0;
            if (Int32.TryParse(HttpContext.Current.Request.QueryString["userid"], out userId))
            {
                var email = HttpContext.Current.Request.QueryString["email"];
                var key = HttpContext.Current.Request.QueryString["spkey"];
                var secretKey = Configuration.SubscriptionPreferencesHMACSecretKey;

                //Parse js urls that might have changed chars
                if (!String.IsNullOrEmpty(key))
                {
                    // Every underscore is removed from the key before it is checked.
                    key = key.Replace("_", string.Empty);
                }

                var publicUser = _userService.AuthenticatePublicUserWithHMACHash(email, userId, key, secretKey);
                if (publicUser == null)
                {
                    var siteId = SiteContext.Current.Site.Id;
                    var forbiddenAccessPage = ServiceFactory.CreateService<SiteService>().GetPage(siteId, "ForbiddenAccess");
                    SiteContext.Current.LoadPage(forbiddenAccessPage.Id);

                    UrlRewriter.RewriteUrl(new NameValueCollection());
                    handled = true;
                }
                else
                {
                    var alogin = HttpContext.Current.Request.QueryString["alogin"];
                    var userProfile = _userService.GetUserProfile(publicUser.Id);
                    var securityManager = new SecurityManager(publicUser, userProfile);

                    int loginFlag;
                    // Convert.ToBoolean treats any non-zero number as true, so alogin=1 or
                    // alogin=-1 passes false to SetAuthenticatedCookie. An absent, zero or
                    // non-numeric alogin passes true.
                    if (!String.IsNullOrEmpty(alogin) && Int32.TryParse(alogin, out loginFlag) && Convert.ToBoolean(loginFlag))
                    {
                        securityManager.SetAuthenticatedCookie(false);
                    }
                    else
                    {
                        securityManager.SetAuthenticatedCookie(true);
                    }

                    NameValueCollection queryString = new NameValueCollection();
                    // These four keys are dropped so the redirected URL no longer carries the key,
                    // and every other key is copied. For example, "?userid=5&spkey=abc&page=2"
                    // keeps only page=2.
                    List<string> exclusionList = new List<string> { "alogin", "userid", "email", "spkey" };

                    var keys = HttpContext.Current.Request.QueryString.AllKeys.ToList();
                    foreach (var name in keys.Where(k => !exclusionList.Any(ek => ek == k)))
                    {
                        queryString.Add(name, HttpContext.Current.Request.QueryString[name]);
                    }
                    
                    UrlRewriter.Redirect(Navigation.BindQueryStringToUrl(HttpContext.Current.Request.Url.AbsolutePath, queryString));
                }
            }
            
            return handled;
        }
    }
}

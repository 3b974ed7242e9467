using System;
using System.IO;
using System.Net;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The public site's gates as a visitor meets them: the fixed URL password, the lead and login gates, the e-mailed
    /// sign-in link and the visitor's country (rows of the access-gate section of 003_MelraDexCore/db/seed.sql).
    /// </summary>
    [Collection(PublicSite.Collection)]
    public class AccessGateTests
    {
        private static readonly Uri Site = new Uri("http://127.0.0.1:8080/");

        // The link of an e-mail to public user 2001: spkey is HMAC-SHA1("2001|sam.signin@example.com") under the app
        // setting SubscriptionPreferencesHMACSecretKey, URL-token encoded.
        private const string SignInLink = "/white-paper/?userid=2001&email=sam.signin%40example.com&spkey=QPungpmHFbpvZHmVMmuT5-G1gLQ1&mkt=mail";

        /// <summary>
        /// GET a path of the demo site with the cookie jar and "Name: value" headers; redirects are not followed.
        /// </summary>
        internal static Answer Get(string path, CookieContainer cookies, params string[] headers)
        {
            return PublicSite.Send(new Uri(Site, path).ToString(), "localhost:8080", cookies ?? new CookieContainer(), null, headers);
        }

        private static string Cookie(CookieContainer cookies, string name)
        {
            return cookies.GetCookies(Site)[name]?.Value;
        }

        [Fact]
        public void APasswordProtectedFixedUrlShowsThePasswordPageUntilTheCookieHoldsItsPassword()
        {
            foreach (string given in new[] { null, "wrong" })
            {
                var cookies = new CookieContainer();
                if (given != null) cookies.Add(Site, new Cookie("VPFixedUrlPassword", "2004=" + given));
                Answer gate = Get("/members-report/", cookies);
                Assert.Contains("Password required", gate.Body);
                Assert.Contains("<input type=\"hidden\" name=\"fuid\" value=\"2004\" />", gate.Body);
            }

            // the cookie holds the SHA-256 of the password "open-sesame" under the fixed URL's id
            var opened = new CookieContainer();
            opened.Add(Site, new Cookie("VPFixedUrlPassword", "2004=d7ecdf25eaf3deba0f2628771dbdd22d4138ab6cf38f91ed02a2ca0dec7c8ab7"));
            Answer report = Get("/members-report/", opened);
            Assert.Equal(200, report.Status);
            Assert.Contains("The members report of this year.", report.Body);
        }

        [Fact]
        public void AGuestGetsTheLeadFormPageOrIsSentToSignIn()
        {
            Answer lead = Get("/white-paper/?mkt=news", null);
            Assert.Contains("Tell us about you", lead.Body);
            foreach (string field in new[] { "bl\" value=\"1", "rnr\" value=\"True", "cids\" value=\"2001", "catid\" value=\"2001", "ltid\" value=\"3", "mkt\" value=\"news" })
            {
                Assert.Contains("name=\"" + field + "\"", lead.Body);
            }

            Answer login = Get("/members-article/", null);
            Assert.Equal(301, login.Status);
            Assert.Equal("/login-register/?ru=%2fmembers-article%2f", login.Location);
            Assert.Contains("name=\"ru\" value=\"/members-article/\"", Get(login.Location, null).Body);

            // LoginPopupLoadTimeout: the article itself, with the sign-in popup after 5 seconds
            Answer popup = Get("/members-article-popup/", null);
            Assert.Equal(301, popup.Status);
            Assert.Equal("/members-article-popup/?slp=5", popup.Location);
        }

        [Fact]
        public void TheEmailedSignInLinkSignsTheVisitorInAndOpensTheGatedContent()
        {
            Answer wrong = Get(SignInLink.Replace("spkey=Q", "spkey=X"), null);
            Assert.Contains("Access denied", wrong.Body);

            // without alogin the visitor is only known (VPLogin); with alogin=1 fully signed in (VPAuth as well)
            var known = new CookieContainer();
            Assert.Equal(301, Get(SignInLink, known).Status);
            Assert.NotNull(Cookie(known, "VPLogin"));
            Assert.Null(Cookie(known, "VPAuth"));
            Assert.Contains("Sign in or register", Get(Get("/members-article/", known).Location, known).Body);

            var cookies = new CookieContainer();
            Answer signIn = Get(SignInLink + "&alogin=1", cookies);
            Assert.Equal(301, signIn.Status);
            Assert.Equal("/white-paper/?mkt=mail", signIn.Location);
            // every Set-Cookie header of the answer arrives
            Assert.NotNull(Cookie(cookies, "VPLogin"));
            Assert.NotNull(Cookie(cookies, "VPAuth"));
            Assert.Equal("CountryId=1", Cookie(cookies, "VPUserInfo"));

            // the user has a lead for the white paper's product, and may read the members article
            Assert.Contains("The white paper itself.", Get(signIn.Location, cookies).Body);
            Answer article = Get("/members-article/", cookies);
            Assert.Equal(200, article.Status);
            Assert.Contains("An article for signed-in members.", article.Body);
            Assert.Equal("/members-article-popup/", Get("/members-article-popup/?slp=5", cookies).Location);
        }

        [Fact]
        public void TheVisitorsCountryComesFromTheCookieTheProfileTheCountryHeaderOrTheLanguage()
        {
            var french = new CookieContainer();
            Get("/about-us/", french, "Accept-Language: fr-FR,fr;q=0.8");
            Assert.Equal("CountryId=2042", Cookie(french, "VPUserInfo"));

            var british = new CookieContainer();
            Get("/about-us/", british, "CF-IPCountry: GB", "Accept-Language: fr-FR");
            Assert.Equal("CountryId=2", Cookie(british, "VPUserInfo"));

            var kept = new CookieContainer();
            kept.Add(Site, new Cookie("VPUserInfo", "CountryId=3"));
            Get("/about-us/", kept, "CF-IPCountry: GB");
            Assert.Equal("CountryId=3", Cookie(kept, "VPUserInfo"));

            // a signed-in visitor without the cookie: the profile's country (France), before the header
            var signedIn = new CookieContainer();
            Get(SignInLink + "&alogin=1", signedIn);
            var profile = new CookieContainer();
            profile.Add(Site, signedIn.GetCookies(Site)["VPAuth"]);
            Get("/about-us/", profile, "CF-IPCountry: GB");
            Assert.Equal("CountryId=2042", Cookie(profile, "VPUserInfo"));
        }
    }
}

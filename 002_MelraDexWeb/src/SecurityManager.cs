using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Web
{
    /// <summary>
    /// Signs public-site visitors in by cookies, each carrying an encrypted forms ticket for one site
    /// (name: user id, user data: "siteId^displayName"). The login cookie only identifies the visitor
    /// (partial authentication) and lasts as the site's persist-login parameters say; the session
    /// cookie is added when the visitor is fully signed in, and ends with the browser session.
    /// </summary>
    public class SecurityManager
    {
        private const string LoginCookieName = "VPLogin";
        private const string SessionCookieName = "VPAuth";
        private const string FixedUrlPasswordCookieName = "VPFixedUrlPassword";
        private const string BehindLeadCookieName = "VPBehindLead";
        private const char UserDataSplitter = '^';

        private readonly int _siteId;

        /// <summary>
        /// Reads the visitor of the current request from the cookies.
        /// </summary>
        public SecurityManager()
        {
            var request = HttpContext.Current.Request;
            var siteContext = SiteContext.Current;
            this._siteId = siteContext != null ? siteContext.Site.Id : 0;

            if (this.ReadTicket(request, SessionCookieName))
            {
                this.IsAuthenticated = true;
            }
            else if (this.ReadTicket(request, LoginCookieName))
            {
                this.IsPartiallyAuthenticated = true;
            }
        }

        /// <summary>
        /// For signing the given user in; nothing is authenticated until SetAuthenticatedCookie.
        /// </summary>
        public SecurityManager(PublicUser publicUser, PublicUserProfile userProfile)
        {
            this._siteId = publicUser.SiteId;
            this.UserId = publicUser.Id;

            // The same name the login answers with: the first name, else the e-mail address.
            this.DisplayName = userProfile != null && !string.IsNullOrEmpty(userProfile.FirstName)
                ? userProfile.FirstName
                : publicUser.Email;
        }

        /// <summary>
        /// True when the visitor is fully signed in in this browser session.
        /// </summary>
        public bool IsAuthenticated { get; private set; }

        /// <summary>
        /// True when the visitor is only known by the lasting login cookie.
        /// </summary>
        public bool IsPartiallyAuthenticated { get; private set; }

        public int UserId { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Writes the login cookie and, unless <paramref name="partial"/>, the session cookie too; a
        /// partial sign-in removes any session cookie. The login cookie lasts the site's
        /// authentication cookie period when the site persists logins, else the browser session.
        /// </summary>
        public void SetAuthenticatedCookie(bool partial)
        {
            var response = HttpContext.Current.Response;
            var siteService = ServiceFactory.CreateService<SiteService>();

            DateTime? loginExpires = null;
            if (siteService.PersistLogin(this._siteId))
            {
                loginExpires = DateTime.Now.AddDays(siteService.GetAuthenticationCookieExpirationPeriod(this._siteId));
            }

            response.Cookies.Set(this.CreateTicketCookie(LoginCookieName, loginExpires));

            if (partial)
            {
                response.Cookies.Set(new HttpCookie(SessionCookieName) { Expires = DateTime.Now.AddDays(-1) });
                this.IsAuthenticated = false;
                this.IsPartiallyAuthenticated = true;
            }
            else
            {
                response.Cookies.Set(this.CreateTicketCookie(SessionCookieName, null));
                this.IsAuthenticated = true;
                this.IsPartiallyAuthenticated = false;
            }
        }

        /// <summary>
        /// True when the visitor has given the password of the fixed url: the password cookie holds,
        /// under the fixed url id, the SHA-256 (hex) of that password.
        /// </summary>
        public bool AuthenticateFixedUrlPassword(int fixedUrlId, string password)
        {
            var cookie = HttpContext.Current.Request.Cookies[FixedUrlPasswordCookieName];
            if (cookie == null)
            {
                return false;
            }

            var given = cookie[fixedUrlId.ToString(CultureInfo.InvariantCulture)];
            return !string.IsNullOrEmpty(given) && string.Equals(given, HashPassword(password), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when the visitor has already submitted a lead for the content behind a lead form: the
        /// behind-lead cookie holds the comma separated content ids.
        /// </summary>
        public static bool ContentBehindLeadSubmit(string contentId)
        {
            var cookie = HttpContext.Current.Request.Cookies[BehindLeadCookieName];
            return cookie != null
                && !string.IsNullOrEmpty(cookie.Value)
                && cookie.Value.Split(',').Contains(contentId);
        }

        /// <summary>
        /// Reads a ticket cookie; true (and the user set) only for an unexpired ticket of this site.
        /// </summary>
        private bool ReadTicket(HttpRequest request, string cookieName)
        {
            var cookie = request.Cookies[cookieName];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
            {
                return false;
            }

            FormsAuthenticationTicket ticket;
            try
            {
                ticket = FormsAuthentication.Decrypt(cookie.Value);
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (HttpException)
            {
                return false;
            }
            catch (CryptographicException)
            {
                return false;
            }

            if (ticket == null || ticket.Expired || ticket.UserData == null)
            {
                return false;
            }

            var userData = ticket.UserData.Split(new[] { UserDataSplitter }, 2);
            int userId;
            int siteId;
            if (userData.Length != 2
                || !int.TryParse(ticket.Name, NumberStyles.Integer, CultureInfo.InvariantCulture, out userId)
                || !int.TryParse(userData[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out siteId)
                || (this._siteId != 0 && siteId != this._siteId))
            {
                return false;
            }

            this.UserId = userId;
            this.DisplayName = userData[1];
            return true;
        }

        /// <summary>
        /// A cookie with the encrypted ticket of this user; no expiry makes a browser-session cookie.
        /// </summary>
        private HttpCookie CreateTicketCookie(string cookieName, DateTime? expires)
        {
            var ticket = new FormsAuthenticationTicket(
                1,
                this.UserId.ToString(CultureInfo.InvariantCulture),
                DateTime.Now,
                expires ?? DateTime.Now.AddDays(1),
                expires.HasValue,
                this._siteId.ToString(CultureInfo.InvariantCulture) + UserDataSplitter + this.DisplayName);

            var cookie = new HttpCookie(cookieName, FormsAuthentication.Encrypt(ticket)) { HttpOnly = true };
            if (expires.HasValue)
            {
                cookie.Expires = expires.Value;
            }

            return cookie;
        }

        private static string HashPassword(string password)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
                return string.Concat(hash.Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
            }
        }
    }
}

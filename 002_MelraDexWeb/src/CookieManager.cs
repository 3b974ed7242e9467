using System;
using System.Globalization;
using System.Web;

namespace MelraDex.Web
{
    /// <summary>
    /// Reads and writes the visitor's information cookie, which keeps the visitor's country so it is
    /// looked up once.
    /// </summary>
    public static class CookieManager
    {
        private const string UserInfoCookieName = "VPUserInfo";
        private const string CountryIdKey = "CountryId";

        /// <summary>
        /// The country id kept in the cookie; 0 when there is no cookie or no valid id in it.
        /// </summary>
        public static int GetCountryId(HttpRequest request)
        {
            int countryId = 0;
            var cookie = request.Cookies[UserInfoCookieName];
            if (cookie != null)
            {
                int.TryParse(cookie[CountryIdKey], NumberStyles.Integer, CultureInfo.InvariantCulture, out countryId);
            }

            return countryId;
        }

        /// <summary>
        /// Writes the cookie with the country id; it lasts a year.
        /// </summary>
        public static void SetUserInfoCookie(HttpResponse response, int countryId)
        {
            var cookie = new HttpCookie(UserInfoCookieName);
            cookie[CountryIdKey] = countryId.ToString(CultureInfo.InvariantCulture);
            cookie.Expires = DateTime.Now.AddYears(1);
            response.Cookies.Set(cookie);
        }
    }
}

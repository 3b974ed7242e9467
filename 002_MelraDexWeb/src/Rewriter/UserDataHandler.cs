namespace MelraDex.Web.Rewriter
{
    using System;
    using System.Web;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Services;
    using System.Globalization;
    using User = MelraDex.Web.User;

    /// <summary>
    /// Builds the current user and country for the request and stores them on SiteContext; it never
    /// marks the request as handled.
    /// </summary>
    public class UserDataHandler : IHandler
    {
        private const string DefaultUserDisplayName = "Guest";
        private const string DefaultIsoCode = "US";

        // the country header recieved from CloudFlare
        private const string CloudflareCountryHeader = "CF-IPCountry";

        public bool Handle()
        {
            bool isHandled = false;
            var securityManager = new SecurityManager();

            // build the user object
            var user = new User();
            // Full authentication is checked first, so a user who is both full and partial is
            // treated as full.
            if (securityManager.IsAuthenticated)
            {
                // user is fully loggedin
                user.Authenticated = true;
                user.DisplayName = securityManager.DisplayName;
                user.UserId = securityManager.UserId;
            }
            else if (securityManager.IsPartiallyAuthenticated)
            {
                // user is just auto-logged in through cookies but have not entered password
                user.Authenticated = false;
                user.PartiallyAuthenticated = true;
                user.DisplayName = securityManager.DisplayName;
                user.UserId = securityManager.UserId;
            }
            else
            {
                // mark the user as guest/profile not complete tho!
                user.Authenticated = false;
                // Guests keep the default UserId, which GetUserCountry treats as no user when it
                // is not above zero.
                user.DisplayName = DefaultUserDisplayName;
            }

            // get the user country from cookie
            var userCountryId = CookieManager.GetCountryId(HttpContext.Current.Request);
            Country userCountry = null;
            // A zero cookie id means no country is stored yet; the resolved country is then saved
            // so later requests skip the lookup.
            if (userCountryId == 0)
            {
                // get the user country
                userCountry = GetUserCountry(user.UserId);

                // now set it as cookie
                CookieManager.SetUserInfoCookie(HttpContext.Current.Response, userCountry.Id);
            }
            else
            {
                // get it from the id
                var locationService = ServiceFactory.CreateService<LocationService>();
                userCountry = locationService.GetCountry(userCountryId);
            }

            // create an empty location
            var location = new GeoLocation(
                userCountry.Flag1,
                userCountry.Flag2,
                userCountry.Flag3,
                userCountry.Flag4,
                0);

            user.Country = userCountry;
            user.Location = location;

            // plonk it in the context
            SiteContext.Current.CurrentUser = user;

            return isHandled;
        }

        // the logic to get us the user country
        private static Country GetUserCountry(int userId)
        {
            // try to get user country from the database
            Country userCountry = null;

            var userService = ServiceFactory.CreateService<UserService>();
            var locationService = ServiceFactory.CreateService<LocationService>();

            // if user is authenticated
            if (userId > 0)
            {
                // try to get him from DB if he has explicitly selected something
                var publicProfile = userService.GetPublicUserProfileByUserId(userId);
                if (publicProfile != null)
                {
                    if (publicProfile.CountryId.HasValue)
                    {
                        // get the country from there.
                        userCountry = locationService.GetCountry(publicProfile.CountryId.Value);
                    }
                }
            }

            // the user is not authenticated, or user has
            // not selected his country
            if (userCountry == null)
            {
                // get it from the request
                userCountry = UserDataHandler.GetUserCountryFromRequestParameters();
            }

            return userCountry;
        }

        private static Country GetUserCountryFromRequestParameters()
        {
            // if not available, get it from CloudFlare Header
            var isoCode = HttpContext.Current.Request.Headers[CloudflareCountryHeader];
            Country userCountry = null;

            if (!string.IsNullOrEmpty(isoCode))
            {
                userCountry = ServiceFactory.CreateService<LocationService>().GetCountryByIsoCode(isoCode);
            }

            if (userCountry == null)
            {
                // Defaults to "US" when neither the header nor the first browser language yields a
                // known country.
                isoCode = UserDataHandler.DefaultIsoCode;
                var userLanguages = HttpContext.Current.Request.UserLanguages;
                if (userLanguages != null && userLanguages.Length > 0 && !string.IsNullOrEmpty(userLanguages[0]))
                {
                    try
                    {
                        // Only the first, most preferred, language is used; a neutral tag such as
                        // "en" is mapped to a specific culture first.
                        var cultureInfo = CultureInfo.CreateSpecificCulture(userLanguages[0]);
                        if (cultureInfo != null)
                        {
                            isoCode = new RegionInfo(cultureInfo.LCID).TwoLetterISORegionName;
                        }
                    }
                    catch (ArgumentException)
                    {
                        // if it comes here, we dont know anything, default to us
                    }
                    catch (NullReferenceException)
                    {
                        // if it comes here, we dont know anything, default to us
                    }
                }

                userCountry = ServiceFactory.CreateService<LocationService>().GetCountryByIsoCode(isoCode);
            }

            return userCountry;
        }
    }
}

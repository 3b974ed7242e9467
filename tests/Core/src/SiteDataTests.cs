/*
 * Checks SiteService's site lookup by host alias, and shows that a DAO result stays cached: a
 * direct database change is hidden until the cache is cleared. The second test changes a
 * site_parameter row of site 1 and restores it in finally, clearing the cache again, so later
 * tests see the seed value.
 */
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The site lookups that every public request rests on, through ServiceFactory, the intercepted DAOs and the
    /// Redis cache, against the demo seed of 003_MelraDexCore/db.
    /// </summary>
    public class SiteDataTests
    {
        [Fact]
        public void AnAliasFindsItsSiteAndAnUnknownOneNone()
        {
            var siteService = ServiceFactory.CreateService<SiteService>();

            Site site = siteService.GetSiteByHttpAlias("localhost:8080");
            Assert.Equal(1, site.Id);
            Assert.True(site.Enabled);
            // The disabled alias still resolves to a site and only its Enabled flag differs, while
            // an unknown alias gives null.
            Assert.False(siteService.GetSiteByHttpAlias("disabled.localhost:8080").Enabled);
            Assert.Null(siteService.GetSiteByHttpAlias("unknown.example:8080"));
        }

        [Fact]
        public void ADaoResultIsServedFromTheCacheUntilTheCacheIsCleared()
        {
            const string setOffline = "UPDATE site_parameter SET site_parameter_value = '{0}' WHERE site_id = 1 AND parameter_type_id = 88";
            MelraDex.Caching.Cache.Instance.Clear();
            var siteService = ServiceFactory.CreateService<SiteService>();
            Assert.Equal("False", siteService.GetSiteParameter(1, ParameterType.SiteParameterOffline).ParameterValue);
            try
            {
                MariaDb.Execute(string.Format(setOffline, "True"));
                // The first read cached "False", so the update made with MariaDb.Execute is not
                // seen yet.
                Assert.Equal("False", siteService.GetSiteParameter(1, ParameterType.SiteParameterOffline).ParameterValue);

                MelraDex.Caching.Cache.Instance.Clear();
                // Once the cache is empty the service reads the row again and sees "True".
                Assert.Equal("True", siteService.GetSiteParameter(1, ParameterType.SiteParameterOffline).ParameterValue);
            }
            finally
            {
                MariaDb.Execute(string.Format(setOffline, "False"));
                MelraDex.Caching.Cache.Instance.Clear();
            }
        }
    }
}

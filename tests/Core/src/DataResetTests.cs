/*
 * Resets seed site 10001 through DataResetService and checks the database directly: its content is
 * gone, its site row and page URL stay, and the fields and leads of other sites are untouched.
 */
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// DataResetService.ResetSiteData on the demo site 10001 of the seed: its content goes, the site and its pages stay.
    /// </summary>
    public class DataResetTests
    {
        /// <summary>
        /// Sums row counts over the tables the reset empties, some by site_id and some by a seeded
        /// row id; zero means every listed row is gone.
        /// </summary>
        private const string ContentOfSite10001 =
            "SELECT (SELECT COUNT(*) FROM `lead` WHERE site_id = 10001) + (SELECT COUNT(*) FROM lead_field WHERE id = 10001)"
            + " + (SELECT COUNT(*) FROM lead_field_option WHERE id = 10001) + (SELECT COUNT(*) FROM field WHERE site_id = 10001)"
            + " + (SELECT COUNT(*) FROM field_option WHERE id = 10004) + (SELECT COUNT(*) FROM lead_form WHERE site_id = 10001)"
            + " + (SELECT COUNT(*) FROM campaign WHERE site_id = 10001) + (SELECT COUNT(*) FROM campaign_user WHERE id = 10001)"
            + " + (SELECT COUNT(*) FROM campaign_log WHERE id = 10001) + (SELECT COUNT(*) FROM daily_schedule WHERE id = 10001)"
            + " + (SELECT COUNT(*) FROM content_to_content WHERE site_id = 10001) + (SELECT COUNT(*) FROM vanity_url WHERE site_id = 10001)"
            + " + (SELECT COUNT(*) FROM legacy_fixed_url WHERE id = 10001)";

        [Fact]
        public void ResetSiteDataEmptiesTheSiteAndKeepsItsPagesAndOtherSites()
        {
            var dataResetService = ServiceFactory.CreateService<DataResetService>();
            // Field rows outside site 10001 plus leads of other sites, counted before the reset.
            long otherSites = (long)MariaDb.Scalar("SELECT (SELECT COUNT(*) FROM field) - (SELECT COUNT(*) FROM field WHERE site_id = 10001) + (SELECT COUNT(*) FROM `lead` WHERE site_id <> 10001)");

            dataResetService.ResetSiteData(10001);

            Assert.Equal(0, (long)MariaDb.Scalar(ContentOfSite10001));
            Assert.Equal("Reset demo", ServiceFactory.CreateService<SiteService>().GetSite(10001).Name);
            Assert.Equal(1, (long)MariaDb.Scalar("SELECT COUNT(*) FROM fixed_url WHERE site_id = 10001 AND page_id = 10001"));
            // Once the site's fields are gone, the plain field count plus other sites' leads must
            // equal the earlier figure.
            Assert.Equal(otherSites, (long)MariaDb.Scalar("SELECT (SELECT COUNT(*) FROM field) + (SELECT COUNT(*) FROM `lead` WHERE site_id <> 10001)"));

            // an unknown site: nothing happens
            dataResetService.ResetSiteData(99999);
        }
    }
}

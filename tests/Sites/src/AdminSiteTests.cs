using System;
using System.Net;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The admin site on port 8081, started with scripts/site.sh and stopped at the end.
    /// </summary>
    public sealed class AdminSite : IDisposable
    {
        public AdminSite()
        {
            Assert.True(PublicSite.Run("scripts/site.sh start admin") == 0, "scripts/site.sh start admin failed; see /tmp/melradex-site-admin.log");
        }

        public void Dispose()
        {
            PublicSite.Run("scripts/site.sh stop admin");
        }
    }

    /// <summary>
    /// An admin user of the seed over HTTP: the menu and the pages follow the user's permissions.
    /// </summary>
    public class AdminSiteTests : IClassFixture<AdminSite>
    {
        private readonly CookieContainer cookies = new CookieContainer();

        private Answer Request(string path, string form = null)
        {
            return PublicSite.Send("http://127.0.0.1:8081" + path, null, cookies, form);
        }

        [Fact]
        public void AnAdminUserIsRefusedAPageWithoutItsOperationAndTheMenuHidesIt()
        {
            // Lena Leads: lead manager on site 1
            Assert.Equal(302, Request("/Login.aspx", "user=7d0c4f5e-0a6b-4c1e-9d2f-000000000002&password=lena").Status);

            Answer home = Request("/Default.aspx?sid=1");
            Assert.Contains("Signed in: Lena Leads", home.Body);
            Assert.Contains("Deploy leads", home.Body);
            Assert.DoesNotContain("Edit pages", home.Body);
            Assert.DoesNotContain("Edit users", home.Body);
            // no role on site 4: an empty menu
            Assert.DoesNotContain("Deploy leads", Request("/Default.aspx?sid=4").Body);
            Request("/Default.aspx?sid=1");

            Assert.Equal(200, Request("/Leads/DeployLeads.aspx").Status);
            Answer refused = Request("/Pages/EditPages.aspx");
            Assert.Equal(500, refused.Status);
            Assert.Contains("You are not authorized to perform this operation.", refused.Body);
        }
    }
}

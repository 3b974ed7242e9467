using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using MelraDex.Admin.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;
using File = System.IO.File;

namespace MelraDex.Tests
{
    /// <summary>
    /// The admin menu (009_MelraDexAdmin/site/Admin.sitemap) as 009's site-map provider trims it for a signed-in
    /// admin user. Run in an ASP.NET application domain of its own: under Mono, System.Web outside one reads no
    /// configuration but the machine's.
    /// </summary>
    [Collection("MariaDB")]
    public class SiteMapProviderTests
    {
        private const string LeadManager = "7d0c4f5e-0a6b-4c1e-9d2f-000000000002";

        [Fact]
        public void MenuHidesTheNodesOfOperationsTheUserLacks()
        {
            string root = Path.Combine(Path.GetTempPath(), "melradex-admin-tests-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            try
            {
                foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                {
                    File.Copy(file, Path.Combine(root, "bin", Path.GetFileName(file)));
                }
                File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(root, "web.config"));
                File.Copy(Path.Combine(AdminSite(), "Admin.sitemap"), Path.Combine(root, "Admin.sitemap"));

                var menu = (AdminMenu)ApplicationHost.CreateApplicationHost(typeof(AdminMenu), "/", root);

                // the lead manager has Lead operations on site 1 and no role on site 4
                Assert.Equal(new[] { "Deploy leads" }, menu.Titles(LeadManager, 1));
                Assert.Empty(menu.Titles(LeadManager, 4));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        // tests/Admin/src/ -> 009_MelraDexAdmin/site
        private static string AdminSite([CallerFilePath] string sourceFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sourceFile), "..", "..", "..", "009_MelraDexAdmin", "site"));
        }
    }

    /// <summary>
    /// Lives in the ASP.NET application domain: signs the admin user in for a request to Default.aspx of a site
    /// and lists the titles of the menu's first level.
    /// </summary>
    public class AdminMenu : MarshalByRefObject
    {
        public string[] Titles(string aspNetUserId, int siteId)
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("Default.aspx", string.Empty, new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(
                Guid.NewGuid().ToString("N"), new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                UserService userService = ServiceFactory.CreateService<UserService>();
                User user = userService.GetUser(new Guid(aspNetUserId));
                AdminContext.Create(user, userService.GetUserRoles(user.Id, null));
                AdminContext.Current.Site = ServiceFactory.CreateService<SiteService>().GetSite(siteId);

                var provider = new MelraDex.Admin.Web.SiteMapProvider();
                provider.Initialize("admin", new NameValueCollection { { "siteMapFile", "~/Admin.sitemap" }, { "securityTrimmingEnabled", "true" } });
                return provider.GetChildNodes(provider.RootNode).Cast<SiteMapNode>().Select(node => node.Title).ToArray();
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}

/*
 * Creates sites through the services, then asks the running public site for them with
 * PublicSite.Get, to check that what was saved is what gets served. The first test builds a site
 * by hand. It saves the site with its alias and parameters, then a home page in a separate
 * application domain, a container module with an HTML child and its setting, and a renamed fixed
 * URL. It checks that duplicates are refused, reads values back, requests the home page, and
 * finally saves site-level modules. The second test writes an XML template to a temporary file,
 * and SiteService.CreateNewSite builds the pages and common modules from it. Ids of the site and
 * page must exist before modules and URLs can refer to them.
 */
using System;
using System.Linq;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// A new site set up through SiteService, PageService, ModuleService and FixedUrlService, then asked for
    /// on its alias on the running public site (PublicSite: scripts/site.sh).
    /// </summary>
    public class SiteSetupTests : IClassFixture<PublicSite>
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the cache is cleared before every test in
        /// this class.
        /// </summary>
        public SiteSetupTests()
        {
            // new ids may repeat ids of a database before scripts/db.sh reset, whose reads the cache still holds
            MelraDex.Caching.Cache.Instance.Clear();
        }

        [Fact]
        public void ANewSiteAnswersOnItsAliasWithItsHomePage()
        {
            // The random suffix gives each run a new code and alias. The alias carries the code in
            // its host name, so the public request selects this site by host alone.
            string code = "site" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string alias = code + ".localhost:8080";
            var siteService = ServiceFactory.CreateService<SiteService>();
            var pageService = ServiceFactory.CreateService<PageService>();
            var moduleService = ServiceFactory.CreateService<ModuleService>();
            var fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();

            var site = new Site { Name = "Site " + code, Theme = "Default", SiteTypeId = 1, Code = code, Enabled = true };
            siteService.SaveSite(site,
                new SiteParameterCollection
                {
                    new SiteParameter { ParameterType = ParameterType.SiteParameterOffline, ParameterValue = "False" },
                    new SiteParameter { ParameterType = ParameterType.SiteUrlStartWithWww, ParameterValue = "False" }
                },
                new HttpAliasCollection { new HttpAlias { HttpAliasName = alias, IsPrimary = true, Enabled = true } });

            // SaveHomePage returns the page id. The fixed URL is then looked up by content type
            // and id, so saving the page must have generated one.
            int homeId = SaveHomePage(site.Id, code);
            FixedUrl homeUrl = fixedUrlService.GetFixedUrl(ContentType.Page, homeId);

            // The container (module 1) is saved first so that its Id can serve as the ParentId of
            // the HTML module (module 2). The setting named Html holds the text that the public
            // request looks for.
            var container = new ModuleInstance { SiteId = site.Id, PageId = homeId, ModuleId = 1, Title = "Home", Pane = "contentPane", SortOrder = 1, Enabled = true };
            moduleService.SaveModuleInstance(container);
            var html = new ModuleInstance { SiteId = site.Id, PageId = homeId, ModuleId = 2, Title = "Welcome", Pane = "contentPane",
                                            SortOrder = 1, ParentId = container.Id, Enabled = true };
            moduleService.SaveModuleInstance(html);
            moduleService.SaveModuleInstanceSettings(new ModuleInstanceSettingsCollection
            {
                new ModuleInstanceSetting { ModuleInstanceId = html.Id, Name = "Html", Value = "<p>Home of " + code + ".</p>", Enabled = true }
            });

            // a new URL for the home page keeps the generated one as a legacy URL; a URL taken already is refused
            string generatedUrl = homeUrl.Url;
            // Saving the fetched record with a changed Url renames it. The old URL is checked
            // below as a legacy entry that points to the same FixedUrl id.
            homeUrl.Url = "/" + code + "-home/";
            fixedUrlService.SaveFixedUrl(homeUrl);
            // A second FixedUrl with the same Url must throw, and so must a second page named Home
            // on the same site, even when it is given an empty FixedUrl.
            Assert.Throws<ServiceException>(() => fixedUrlService.SaveFixedUrl(
                new FixedUrl { SiteId = site.Id, PageId = homeId, ContentType = ContentType.Page, ContentId = homeId, Url = homeUrl.Url, Enabled = true }));
            Assert.Throws<ServiceException>(() => pageService.SavePageInformation(
                new Page { SiteId = site.Id, Name = "Home", Title = "Again", Enabled = true }, new FixedUrl(), site, new PageParameterCollection()));

            // The test never sets HomepageId, so saving the page named Home is what makes it the
            // site's home page.
            Assert.Equal(homeId, siteService.GetSite(site.Id).HomepageId);
            Assert.Equal(site.Id, siteService.GetSiteByHttpAlias(alias).Id);
            Assert.Equal("False", siteService.GetSiteParameter(site.Id, ParameterType.SiteParameterOffline).ParameterValue);
            // Single also requires that the page has exactly one parameter, the one saved in
            // SaveHomePage.
            Assert.Equal(code, Assert.Single(pageService.GetPageParameters(homeId)).ParameterValue);
            Assert.Equal(homeId, fixedUrlService.GetFixedUrl(homeUrl.Url).ContentId);
            Assert.Equal(homeUrl.Id, fixedUrlService.GetLegacyFixedUrl(generatedUrl).FixedUrlId);
            Assert.Equal(container.Id, moduleService.GetModuleInstance(html.Id).ParentId);

            // The root path resolves to the home page, so a 200 response must contain the HTML
            // setting's text.
            Answer answer = PublicSite.Get(alias, "/");
            Assert.Equal(200, answer.Status);
            Assert.Contains("Home of " + code + ".", answer.Body);

            // modules saved at site level take the order of their pane, and the child of a disabled container is disabled
            moduleService.SavePageModuleInstances(new[]
            {
                new UIModuleInstance { ModuleId = 1, Title = "Footer", Pane = "footer", SortOrder = 7, Enabled = false,
                                       Children = new[] { new UIModuleInstance { ModuleId = 2, Title = "Note", Pane = "footer", SortOrder = 7, Enabled = true } } }
            }, new int[0], null, site.Id);
            ModuleInstanceCollection common = moduleService.GetSiteModuleInstances(site.Id);
            // Single throws unless the new site has exactly one module with each title, which also
            // shows the call saved each module once.
            ModuleInstance footer = common.Cast<ModuleInstance>().Single(m => m.Title == "Footer");
            ModuleInstance note = common.Cast<ModuleInstance>().Single(m => m.Title == "Note");
            Assert.Equal(new[] { 1, 1 }, new[] { footer.SortOrder, note.SortOrder });
            Assert.False(note.Enabled);
        }

        [Fact]
        public void ASiteCreatedFromATemplateAnswersWithItsPredefinedPagesAndCommonModules()
        {
            // GetTempFileName creates an empty file, and the template is written into it. The
            // template has one common header module and a Home page marked SiteHomePage with a
            // container, an HTML child, a parameter and a common module reference. It also has a
            // hidden PageNotFoundError page and a page named NotPredefined.
            string code = "template" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string template = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(template,
                "<Site><CommonModules><ModuleInstance><ModuleUserControl>~/Modules/HtmlContent.ascx</ModuleUserControl><Pane>pageHeader</Pane>" +
                "<ModuleInstanceSettings><ModuleInstanceSetting><Name>Html</Name><Value>Header of " + code + "</Value></ModuleInstanceSetting></ModuleInstanceSettings>" +
                "</ModuleInstance></CommonModules><Pages>" +
                "<Page><Name>Home</Name><Title>Home</Title><Template>Default</Template><SortOrder>1</SortOrder><Navigable>true</Navigable><SiteHomePage>true</SiteHomePage>" +
                "<ModuleInstances><ModuleInstance><ModuleUserControl>~/Containers/PrimaryContainer.ascx</ModuleUserControl><Pane>contentPane</Pane>" +
                "<ModuleInstances><ModuleInstance><ModuleUserControl>~/Modules/HtmlContent.ascx</ModuleUserControl><Pane>contentPane</Pane><ModuleInstanceSettings>" +
                "<ModuleInstanceSetting><Name>Html</Name><Value>Home of " + code + "</Value></ModuleInstanceSetting></ModuleInstanceSettings></ModuleInstance></ModuleInstances>" +
                "</ModuleInstance></ModuleInstances><PageParameters><PageParameter><ParameterType>MetaDescriptionPrefix</ParameterType><ParameterValue>" + code +
                "</ParameterValue></PageParameter></PageParameters><PageCommonModuleInstances><PageCommonModuleInstance><ModuleUserControl>~/Modules/HtmlContent.ascx" +
                "</ModuleUserControl><SortOrder>1</SortOrder></PageCommonModuleInstance></PageCommonModuleInstances></Page>" +
                "<Page><Name>PageNotFoundError</Name><Title>Page not found</Title><Template>Default</Template><Hidden>true</Hidden></Page>" +
                "<Page><Name>NotPredefined</Name><Title>Skipped</Title></Page></Pages></Site>");
            var siteService = ServiceFactory.CreateService<SiteService>();

            var site = new Site { Name = "Site " + code, Theme = "Default", SiteTypeId = 1, Code = code, Enabled = true };
            siteService.CreateNewSite(site,
                new HttpAliasCollection { new HttpAlias { HttpAliasName = code + ".localhost:8080", IsPrimary = true, Enabled = true } },
                new SiteParameterCollection { new SiteParameter { ParameterType = ParameterType.SiteParameterOffline, ParameterValue = "False" } },
                template);
            // The file is deleted right after the call, so CreateNewSite must have read it
            // completely before returning.
            System.IO.File.Delete(template);

            // SiteHomePage makes Home the site's home page. PageNotFoundError is created while
            // NotPredefined is not, so a page whose name CreateNewSite does not expect is skipped.
            Assert.Equal(siteService.GetPage(site.Id, "Home").Id, siteService.GetSite(site.Id).HomepageId);
            Assert.NotNull(siteService.GetPage(site.Id, "PageNotFoundError"));
            Assert.Null(siteService.GetPage(site.Id, "NotPredefined"));

            // The served page must carry both the common header module's text and the page's own
            // HTML text.
            Answer answer = PublicSite.Get(code + ".localhost:8080", "/");
            Assert.Equal(200, answer.Status);
            Assert.Contains("Header of " + code, answer.Body);
            Assert.Contains("Home of " + code, answer.Body);
        }

        /// <summary>
        /// PageService.SavePageInformation ends with PageService.ClearSiteMap, a call to the public site's cache web
        /// service; under Mono that call puts System.Web's configuration in the place of this process's App.config,
        /// so the page is saved in an application domain of its own.
        /// </summary>
        private static int SaveHomePage(int siteId, string code)
        {
            // Site id and code travel as one Tuple because Run passes a single argument. The
            // FixedUrl has neither Url nor ContentId set, so the saved URL is the one the service
            // generates. The lambda returns home.Id as filled in by the save, and Run hands it
            // back.
            return AspNetApplication.Run(Tuple.Create(siteId, code), ids =>
            {
                var home = new Page { SiteId = ids.Item1, Name = "Home", Title = "Welcome to " + ids.Item2, Template = "Default",
                                      SortOrder = 1, Navigable = true, NavigationTitle = "Home", Enabled = true };
                var homeUrl = new FixedUrl { SiteId = ids.Item1, ContentType = ContentType.Page, IncludeInSitemap = true, Enabled = true };
                ServiceFactory.CreateService<PageService>().SavePageInformation(home, homeUrl,
                    ServiceFactory.CreateService<SiteService>().GetSite(ids.Item1), new PageParameterCollection
                    {
                        new PageParameter { ParameterType = ParameterType.MetaDescriptionPrefix, ParameterValue = ids.Item2, Enabled = true }
                    });
                return home.Id;
            });
        }
    }
}

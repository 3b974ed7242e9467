/*
 * Saves one exhibition together with a fixed URL record through the exhibition service, then reads
 * both back: the exhibition by its new id, and the fixed URL through the site service by content
 * type and that id. The fixed URL goes in with no Url or QueryString set, so the last assertions
 * check the values that the save derives from the exhibition's id, name and article id.
 */
using System;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// An exhibition saved with its fixed URL through ExhibitionService, read back.
    /// </summary>
    public class ExhibitionTests
    {
        [Fact]
        public void AnExhibitionIsSavedWithItsFixedUrlAndReadBack()
        {
            // Clears the shared cache first so that the reads below return the saved rows and not
            // an entry an earlier test left behind.
            MelraDex.Caching.Cache.Instance.Clear();
            var service = ServiceFactory.CreateService<ExhibitionService>();
            var exhibition = new Exhibition
            {
                Enabled = true, SiteId = 1, Name = "Spring Lab Expo", Title = "Spring Lab Expo 2027", Description = "Benchtop tools",
                StartDate = new DateTime(2027, 4, 1), EndDate = new DateTime(2027, 4, 3), LogoName = "expo.png", ArticleId = 7000
            };
            var fixedUrl = new FixedUrl { Enabled = true, SiteId = 1, PageId = 1, ContentType = ContentType.Exhibition, IncludeInSitemap = true };

            service.SaveExhibitionInformation(exhibition, fixedUrl);

            Exhibition read = service.GetExhibition(exhibition.Id);
            Assert.Equal("Spring Lab Expo 2027", read.Title);
            Assert.Equal(new DateTime(2027, 4, 3), read.EndDate);
            Assert.Equal(7000, read.ArticleId);

            FixedUrl readUrl = ServiceFactory.CreateService<SiteService>().GetFixedUrl(ContentType.Exhibition, exhibition.Id);
            // The URL is built from the new id and the Name, not the Title, with spaces turned
            // into hyphens; with id 42 it reads "/42-Spring-Lab-Expo/".
            Assert.Equal("/" + exhibition.Id + "-Spring-Lab-Expo/", readUrl.Url);
            Assert.Equal("exid=" + exhibition.Id + "&aid=7000", readUrl.QueryString);
            // The test expects the save to write the new fixed URL row's Id back into the object
            // passed in.
            Assert.Equal(fixedUrl.Id, readUrl.Id);
        }
    }
}

/*
 * Saves two search options of group 7000, a redirect from one to the other and a fixed guided
 * browse through a SearchCategoryService, then reads each back through the same service. The cache
 * is cleared first so the reads reflect the database rather than entries left by earlier tests.
 * The ids assigned by the saves feed the redirect and every lookup, so the saves must come first.
 */
using System.Linq;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Search options, their redirects and fixed guided browses, saved and read through
    /// SearchCategoryService as ParameterizedFixedUrlHandler and the guided browse handlers read them.
    /// </summary>
    public class SearchOptionTests
    {
        [Fact]
        public void SavedSearchOptionsRedirectsAndAFixedGuidedBrowseAreReadBack()
        {
            MelraDex.Caching.Cache.Instance.Clear();
            var service = ServiceFactory.CreateService<SearchCategoryService>();

            var red = new SearchOption { Enabled = true, SearchGroupId = 7000, Name = "Red", SortOrder = 2 };
            var crimson = new SearchOption { Enabled = true, SearchGroupId = 7000, Name = "Crimson", SortOrder = 1 };
            service.SaveSearchOption(red);
            service.SaveSearchOption(crimson);
            // red.Id and crimson.Id are read after both saves, so the redirect links the ids
            // SaveSearchOption assigned.
            var redirect = new SearchOptionRedirect { Enabled = true, SourceOption = red.Id, DestinationOption = crimson.Id };
            service.SaveSearchOptionRedirect(redirect);
            var browse = new FixedGuidedBrowse { Enabled = true, CategoryId = 7000, Name = "Colours", NamingRule = "{0}", IncludeInSitemap = true };
            service.SaveFixedGuidedBrowse(browse);

            var options = service.GetSearchOptions(red.Id + "," + crimson.Id);
            // The result is sorted by SortOrder before comparing, so the assertion does not depend
            // on the order the service returns; Crimson (1) comes before Red (2).
            Assert.Equal(new[] { "Crimson", "Red" }, options.OrderBy(o => o.SortOrder).Select(o => o.Name));
            Assert.All(options, o => Assert.Equal(7000, o.SearchGroupId));

            SearchOptionRedirect read = service.GetSearchOptionRedirectBySource(red.Id);
            Assert.Equal(crimson.Id, read.DestinationOption);
            Assert.True(read.Enabled);
            // Only red is a redirect source, so asking by crimson's id yields null.
            Assert.Null(service.GetSearchOptionRedirectBySource(crimson.Id));

            FixedGuidedBrowse readBrowse = service.GetFixedGuidedBrowse(browse.Id);
            Assert.Equal("Colours", readBrowse.Name);
            Assert.Equal(7000, readBrowse.CategoryId);
            // SegmentSize was never set on the browse, so it reads back as null.
            Assert.Null(readBrowse.SegmentSize);
            Assert.True(readBrowse.IncludeInSitemap);
            Assert.Null(service.GetFixedGuidedBrowse(-1));
        }
    }
}

/*
 * Saves one region twice with different location lists and checks that the second list, locations
 * 2 and 3, replaces the first rather than adding to it, and that the region's own fields read
 * back. It then looks up countries in the seeded list, both as the whole list and by ISO code,
 * where an unknown code gives null.
 */
using System.Linq;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Regions with their locations and the country look-ups, through LocationService.
    /// </summary>
    public class LocationTests
    {
        [Fact]
        public void ARegionKeepsTheLocationsOfItsLastSaveAndCountriesAreFoundByIsoCode()
        {
            var locationService = ServiceFactory.CreateService<LocationService>();

            var region = new Region { SiteId = 1, Name = "Europe", Type = RegionType.Country, Flag1 = 6, Description = "GB and DE", Enabled = true };
            locationService.SaveRegionInformation(region, new RegionLocationCollection
            {
                new RegionLocation { LocationId = 1, Enabled = true },
                new RegionLocation { LocationId = 2, Enabled = true }
            });
            // The same region object, now holding the Id from the first save, so this call updates
            // that region; location 1 is expected to drop out and location 2 to stay.
            locationService.SaveRegionInformation(region, new RegionLocationCollection
            {
                new RegionLocation { LocationId = 2, Enabled = true },
                new RegionLocation { LocationId = 3, Enabled = true }
            });

            Region saved = locationService.GetRegion(region.Id);
            Assert.Equal("Europe", saved.Name);
            Assert.Equal(6, saved.Flag1);
            // The comparison is ordered, so the locations are expected to come back by ascending
            // LocationId.
            Assert.Equal(new[] { 2, 3 }, locationService.GetLocationsForRegionId(region.Id).Select(l => l.LocationId));

            Assert.Contains(locationService.GetCountries(), c => c.IsoCode == "DE" && c.Name == "Germany");
            Assert.Equal("en-GB", locationService.GetCountryByIsoCode("GB").CultureName);
            Assert.Null(locationService.GetCountryByIsoCode("XX"));
        }
    }
}

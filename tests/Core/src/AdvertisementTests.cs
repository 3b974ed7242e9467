/*
 * Saves a URL and two slots of vendor 1: one started yesterday with no end date, and one whose end
 * date passed yesterday. Each slot has its own type id. The test then asks AdvertisementService
 * for a random advertisement of each type. The running type returns its slot together with the
 * URL. The ended type returns an AdvertisementInformation whose slot and URL are both null, not a
 * null result.
 */
using System;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Advertisement slots saved through AdvertisementService and served at random by type.
    /// </summary>
    public class AdvertisementTests
    {
        [Fact]
        public void ARunningSlotIsServedWithItsUrlAndAnEndedOneIsNot()
        {
            var service = ServiceFactory.CreateService<AdvertisementService>();
            // The URL is saved first so that its generated Id can be put on both slots.
            var url = new Url { Enabled = true, UrlName = "Centrifuge offer", UrlText = "http://localhost:8080/offers/centrifuge", UrlTypeId = UrlType.Product, NewWindow = true };
            ServiceFactory.CreateService<UrlService>().SaveUrl(url);
            // Separate type ids 7001 and 7002 keep the two cases apart: a pick by 7001 cannot
            // return the ended slot.
            var running = new AdvertisementSlot { Enabled = true, AdvertisementTypeId = 7001, VendorId = 1, UrlId = url.Id, Description = "Spring offer", StartDate = DateTime.Now.AddDays(-1) };
            var ended = new AdvertisementSlot { Enabled = true, AdvertisementTypeId = 7002, VendorId = 1, UrlId = url.Id, Description = "Winter offer", StartDate = DateTime.Now.AddDays(-30), EndDate = DateTime.Now.AddDays(-1), ImpressionTarget = 1000 };
            service.SaveAdvertisementSlot(running);
            service.SaveAdvertisementSlot(ended);

            AdvertisementInformation ad = service.GetRandomAdvertisement(7001);
            Assert.Equal("Spring offer", ad.AdSlot.Description);
            Assert.Null(ad.AdSlot.EndDate);
            Assert.Equal("http://localhost:8080/offers/centrifuge", ad.AdUrl.UrlText);
            Assert.Equal(UrlType.Product, ad.AdUrl.UrlTypeId);
            Assert.True(ad.AdUrl.NewWindow);

            // The ended slot is not served, even though it is enabled and has an impression
            // target.
            AdvertisementInformation none = service.GetRandomAdvertisement(7002);
            Assert.Null(none.AdSlot);
            Assert.Null(none.AdUrl);
        }
    }
}

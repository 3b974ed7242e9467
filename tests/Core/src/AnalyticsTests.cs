/*
 * Makes two round trips through the analytics store. The first queues a vanity-URL page view on
 * RabbitMQ through MessagingService, then drains the queue until it finds the message carrying
 * this run's IP. It saves that view with AnalyticsService and reads it back by content type,
 * content id and day. The second saves a click-through and reads it back by vendor for today and
 * for the previous week.
 */
using System;
using System.Linq;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Page views and click-throughs saved through AnalyticsService; a vanity URL's page view
    /// queued on RabbitMQ through MessagingService as VanityUrlHandler queues it, received and saved.
    /// </summary>
    public class AnalyticsTests
    {
        [Fact]
        public void APageViewQueuedOnRabbitMqIsReceivedSavedAndReadBack()
        {
            var messaging = ServiceFactory.CreateService<MessagingService>();
            var analytics = ServiceFactory.CreateService<AnalyticsService>();
            // Next(1, 255) excludes 255, so the last octet is 1 to 254. This random IP marks this
            // run's message among any left on the queue.
            string ip = "10.7.0." + new Random().Next(1, 255);
            var pageView = new ContentPageView { SiteId = 1, ContentTypeId = ContentType.VanityUrl, ContentId = 7011, IP = ip, IPNumeric = IPAddressHelper.IPAddressToNumber(ip), Enabled = true };

            messaging.QueueContentPageViewDetails(pageView);
            // the queue may still hold page views that the public site queued (its vanity URL test)
            ContentPageView received;
            do
            {
                // Each call takes one message off the queue. Null means the queue is empty, and
                // then the NotNull check below fails.
                received = messaging.ReceiveContentPageViewMessage();
            }
            while (received != null && received.IP != ip);
            Assert.NotNull(received);
            analytics.SaveContentPageView(received);

            var views = analytics.GetContentPageViewListContentTypeContentIdDateRange(ContentType.VanityUrl, 7011, DateTime.Today, DateTime.Today);
            // Views saved by earlier runs for content 7011 may also fall on today, so this view is
            // picked by the Id that the save set on received.
            ContentPageView saved = views.Single(v => v.Id == received.Id);
            Assert.Equal(ip, saved.IP);
            Assert.Equal(IPAddressHelper.IPAddressToNumber(ip), saved.IPNumeric);
            Assert.Null(saved.VendorId);
            Assert.Equal(DateTime.Today, saved.Timestamp.Date);
            // A range from tomorrow with an open end finds nothing, since the view was stamped
            // today.
            Assert.Empty(analytics.GetContentPageViewListContentTypeContentIdDateRange(ContentType.VanityUrl, 7011, DateTime.Today.AddDays(1), null));
        }

        [Fact]
        public void AClickThroughIsSavedAndReadBackByVendorAndDay()
        {
            var analytics = ServiceFactory.CreateService<AnalyticsService>();
            // 2130706433 is 127×2^24 + 1, the numeric form of 127.0.0.1.
            var click = new PageClickThrough { Enabled = true, SiteId = 1, UrlId = 7000, VendorId = 7012, IP = "127.0.0.1", IPNumeric = 2130706433 };

            analytics.SavePageClickThrough(click);

            var clicks = analytics.GetPageClickThroughListByVendorAndDateRange(7012, DateTime.Today, DateTime.Today);
            Assert.Equal(7000, clicks.Single(c => c.Id == click.Id).UrlId);
            // The range from seven days ago to yesterday excludes today, so today's click must not
            // appear in it.
            Assert.Empty(analytics.GetPageClickThroughListByVendorAndDateRange(7012, DateTime.Today.AddDays(-7), DateTime.Today.AddDays(-1)));
        }
    }
}

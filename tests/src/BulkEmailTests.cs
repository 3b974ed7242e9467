/*
 * Builds the bulk-email provider the way the program does, from BulkEmailFactory and the app
 * settings that EmailHelper gathers. It exercises the provider's list, campaign, schedule and
 * statistic managers through Campaign Monitor's client library. Each test tags its addresses,
 * field options and names with an eight-character run id, so repeated runs on the shared default
 * list do not collide. The campaign test builds step by step: field options, subscribers, a
 * segment on one option, one campaign deleted before it goes out, one sent at once, then the sent
 * campaign's recipients and statistics.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using createsend_dotnet;
using MelraDex.BulkEmail;
using MelraDex.BulkEmail.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The bulk-email provider as the program loads it (BulkEmailFactory with the app settings that
    /// EmailHelper collects), run against the Campaign Monitor stand-in of stubs/createsend_dotnet.
    /// </summary>
    public class BulkEmailTests
    {
        private static IBulkEmailProvider CreateProvider()
        {
            // The parameters come from the Campaign Monitor app settings, so the provider gets the
            // same configuration as the program.
            return BulkEmailFactory.GetProvider(EmailProvider.CampaignMonitor, EmailHelper.GetProviderParameters(EmailProvider.CampaignMonitor));
        }

        private static string DefaultListId
        {
            // Every test works on the list named by this app setting; no test creates a list of
            // its own.
            get { return ConfigurationManager.AppSettings[EmailHelper.CampaignMonitorDefaultList]; }
        }

        private static BulkEmailUser User(string email, string name, int publicUserId, string interest)
        {
            // Each user gets exactly one interest in the 'campaigns' group, whose value has to be
            // one of the options added to the list's field.
            var user = new BulkEmailUser { Email = email, Name = name, PublicUserId = publicUserId, HMACKey = "key-" + publicUserId };
            user.Interests.Add(new InterestGroup { Name = "campaigns", Value = interest });
            return user;
        }

        [Fact]
        public void CampaignOnASegmentIsScheduledUnscheduledSentAndMeasured()
        {
            IBulkEmailProvider provider = CreateProvider();
            Assert.Equal("CampaignMonitor", provider.GetProviderName());
            IMailingListManager lists = provider.GetMailingListManager();
            ICampaignManager campaigns = provider.GetCampaignManager();
            // The first eight hex digits of a new GUID without dashes tag everything this run
            // creates.
            string run = Guid.NewGuid().ToString("N").Substring(0, 8);
            string listId = DefaultListId;

            // Two interests become options of the list's "campaigns" field; one is then withdrawn.
            string spring = "spring" + run, autumn = "autumn" + run, winter = "winter" + run;
            lists.AddCustomUserFieldOption(listId, spring);
            lists.AddCustomUserFieldOption(listId, autumn);
            lists.AddCustomUserFieldOption(listId, winter);
            // winter is added and then deleted, so the field must end up with spring and autumn
            // but without winter.
            lists.DeleteCustomUserFieldOption(listId, winter);
            var auth = new ApiKeyAuthenticationDetails(ConfigurationManager.AppSettings["api_key"]);
            // The options are read back through the client library's own List.CustomFields rather
            // than through the provider.
            var options = new List(auth, listId).CustomFields().Single(f => f.FieldName == "campaigns").FieldOptions;
            Assert.Contains(spring, options);
            Assert.Contains(autumn, options);
            Assert.DoesNotContain(winter, options);

            string ann = "ann." + run + "@example.com", bob = "bob." + run + "@example.com";
            var subscribers = new BulkEmailUserCollection { User(ann, "Ann", 1, spring), User(bob, "Bob", 2, autumn) };
            // The run id makes both addresses new to the list, so both count as added and none as
            // updated.
            ListBatchSubscribeResult subscribed = lists.ListBatchSubscribe(listId, subscribers);
            Assert.Equal(2, subscribed.AddCount);
            Assert.Equal(0, subscribed.UpdateCount);
            Assert.Equal(0, subscribed.ErrorCount);

            // The segment rule selects members whose 'campaigns' value is spring, so Ann is its
            // only member.
            string segmentId = lists.UpdateSegmentRule(listId, "Spring readers " + run, spring);
            var segments = new ListSegmentCollection { new ListSegment { SegmentId = segmentId } };
            var header = new EmailHeader { Subject = "Spring news", FromName = "News desk", FromEmailAddress = "news@example.com", ToEmail = "replies@example.com" };

            // Scheduled for tomorrow, then taken back and deleted before it goes out.
            string later = campaigns.CreateCampaign(segments, "Spring later " + run, header, "<p>Spring</p>", "Spring");
            // The campaign reports exactly the one segment it was created for.
            Assert.Equal(new[] { segmentId }, campaigns.GetSegmentsForCampaign(later).Cast<string>().ToArray());
            provider.GetScheduleManager().ScheduleCampaign(later, DateTime.Now.AddDays(1));
            Assert.False(campaigns.IsCampaignSent(later));
            campaigns.UnscheduleAndDeleteCampaign(later);
            // Once deleted, the campaign can no longer be looked up, and the provider reports this
            // as a BulkEmailException.
            Assert.Throws<BulkEmailException>(() => campaigns.GetSegmentsForCampaign(later));

            // Bob leaves the list; a campaign scheduled for a past moment goes out at once, to the
            // segment's members only.
            lists.ChangeUserSubscription(listId, bob, "Bob", false);
            // Turning Bob's subscription off puts him on the unsubscribed list, while Ann stays
            // subscribed.
            StringCollection unsubscribed = lists.UnsubscribedList(listId);
            Assert.Contains(bob, unsubscribed.Cast<string>());
            Assert.DoesNotContain(ann, unsubscribed.Cast<string>());

            string now = campaigns.CreateCampaign(segments, "Spring now " + run, header, "<p>Spring</p>", "Spring");
            // A time one minute in the past sends the campaign at once, so IsCampaignSent is
            // already true on the next line.
            provider.GetScheduleManager().ScheduleCampaign(now, DateTime.Now.AddMinutes(-1));
            Assert.True(campaigns.IsCampaignSent(now));

            IStatisticManager statistics = provider.GetStatisticManager();
            // Only Ann receives it: Bob is outside the segment and has also left the list.
            Assert.Equal(new[] { ann }, statistics.GetCampaignRecipients(now).Cast<string>().ToArray());
            // Nothing has been opened, clicked or bounced yet, so every count is zero and every
            // list is empty.
            Assert.Equal(0, statistics.GetCampaignTotalOpens(now));
            Assert.Empty(statistics.GetCampaignOpens(now));
            Assert.Empty(statistics.GetCampaignClickDetails(now));
            Assert.Empty(statistics.GetCampaignSoftBounces(now));

            // A sent campaign can't be taken back.
            var sent = Assert.Throws<BulkEmailException>(() => campaigns.UnscheduleAndDeleteCampaign(now));
            // The provider puts 'Campaign Monitor error ' in front of the service's own message.
            Assert.Equal("Campaign Monitor error Can't revert the campaign. Already Sent", sent.Message);
        }

        [Fact]
        public void FailedImportIsReportedPerAddress()
        {
            IMailingListManager lists = CreateProvider().GetMailingListManager();
            string run = Guid.NewGuid().ToString("N").Substring(0, 8);
            var subscribers = new BulkEmailUserCollection
            {
                new BulkEmailUser { Email = "carol." + run + "@example.com", Name = "Carol" },
                new BulkEmailUser { Email = "not-an-address-" + run, Name = "Nobody" }
            };

            // One valid and one malformed address: the batch still throws, counts one failed
            // address and names it in the form 'address:reason'.
            var failed = Assert.Throws<BulkEmailException>(() => lists.ListBatchSubscribe(DefaultListId, subscribers));
            Assert.Equal(1, failed.ErrorEmailCount);
            Assert.Equal("not-an-address-" + run + ":Invalid Email Address", failed.Message);
        }

        [Fact]
        public void ProviderWithoutAnImplementationIsNotLoaded()
        {
            var parameters = new NameValueCollection();
            // EmailProvider.None loads no provider and returns null instead of throwing.
            Assert.Null(BulkEmailFactory.GetProvider(EmailProvider.None, parameters));
            // MailChimp's assembly is not part of the platform.
            Assert.Throws<FileNotFoundException>(() => BulkEmailFactory.GetProvider(EmailProvider.MailChimp, parameters));
        }
    }
}

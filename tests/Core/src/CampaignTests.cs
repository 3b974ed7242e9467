/*
 * Checks BulkEmailService on one campaign: it is saved with one user and read back, the seeded
 * segment condition 10000 is read, and then, with an SMTP sink listening on the configured port,
 * the change to Scheduled is mailed and the schedule's next campaign is created. Both calls must
 * run inside the sink's lifetime, because the mails are collected from its pickup folder before
 * the sink is disposed and the folder deleted.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MySqlConnector;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Bulk e-mail campaigns of site 10000 (seed: campaign type 10000 every 7 days at 09:00 UTC, owner Ada with her
    /// address): a campaign saved and read back, its status-change mail, the next campaign of the schedule.
    /// </summary>
    [Collection("SmtpSink")]
    public class CampaignTests
    {
        [Fact]
        public void ACampaignIsSavedItsStatusChangeIsMailedAndTheNextOneCreated()
        {
            var service = ServiceFactory.CreateService<BulkEmailService>();
            // A random suffix on the name lets the subject checks and the lookup of the copy by
            // name find this run's campaign even when earlier runs left theirs in the database.
            var campaign = new Campaign { SiteId = 10000, CampaignTypeId = 10000, Name = "Spring news " + Guid.NewGuid().ToString("N").Substring(0, 8), Subject = "News", Status = CampaignStatus.Created, CampaignScheduledDate = new DateTime(2027, 3, 1), Enabled = true };
            service.SaveCampaign(campaign);
            service.SaveCampaignUser(new CampaignUser { CampaignId = campaign.Id, UserId = 1, Enabled = true });
            Campaign saved = service.GetCampaign(campaign.Id);
            Assert.Equal(new object[] { campaign.Name, 10000, CampaignStatus.Created, new DateTime(2027, 3, 1) }, new object[] { saved.Name, saved.CampaignTypeId, saved.Status, saved.CampaignScheduledDate });

            SegmentCondition condition = service.GetSegmentCondition(10000);
            Assert.Equal(new object[] { 10000, "Pipettes" }, new object[] { condition.SegmentFieldId, condition.Value });

            // scheduled by Ada: the owners get the status-change mail; the schedule's next campaign is made and mailed
            saved.Status = CampaignStatus.Scheduled;
            User ada = ServiceFactory.CreateService<UserService>().GetUser(1);
            // The sink listens on the port from the same smtp section the mail code reads, so the
            // messages arrive there.
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            string pickup = Path.Combine(Path.GetTempPath(), "melradex-core-tests-pickup-" + Guid.NewGuid().ToString("N"));
            List<string> mails;
            using (new SmtpSink(smtp.Network.Port, pickup))
            {
                service.SendCampaignStatusChangeEmail(saved, ada);
                service.CreateNextCampaign(saved);
                // Two mails are expected, one per call; base64 bodies are decoded so their text
                // can be matched.
                mails = LeadCaptureTests.WaitForMails(pickup, 2).Select(EmailTests.Decoded).ToList();
            }
            Directory.Delete(pickup, true);

            string status = Assert.Single(mails, m => m.Contains("Subject: Campaign " + campaign.Name + " status change."));
            Assert.Contains("X-Receiver: ada@labs.example", status);
            // The scheduled date has no time of day, so the mail shows midnight as 12:00 AM.
            Assert.Contains("Campaign <b>Weekly news</b> has been changed to <b>Scheduled</b> by <b>Ada</b>.<br/>Schedule Date: March 01<br/>Schedule Time: 12:00 AM GMT", status);
            Assert.Contains("Edit Campaign: " + campaign.Name + " (" + campaign.Id + ")<br/>Edit Campaign: <a href = 'http://localhost:8081'>http://localhost:8081</a>", status);
            Assert.Equal(CampaignStatus.Scheduled, service.GetCampaign(campaign.Id).NotifiedStatus);

            string next = Assert.Single(mails, m => m.Contains("Subject: Email campaign notification - '" + campaign.Name + "' - Deploy March 08, 09:00 AM GMT"));
            Assert.Contains("X-Receiver: ada@labs.example", next);
            // The next campaign is found by the name Copy of plus the original name, through a
            // parameterized query.
            Campaign copy = service.GetCampaign(Convert.ToInt32(MariaDb.Scalar("SELECT id FROM campaign WHERE name = @name", new MySqlParameter("@name", "Copy of " + campaign.Name))));
            // The copy starts over as Created, due one week after the scheduled date at the
            // schedule's 09:00, and carries over the campaign's user 1.
            Assert.Equal(new object[] { CampaignStatus.Created, new DateTime(2027, 3, 8, 9, 0, 0) }, new object[] { copy.Status, copy.CampaignRescheduledDate });
            Assert.Equal(1, Assert.Single(service.GetCampaignUsers(copy.Id)).UserId);
        }
    }
}

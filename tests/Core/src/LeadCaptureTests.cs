/*
 * Drives the lead form submit inside an ASP.NET application domain created by AspNetApplication,
 * with a local SMTP sink collecting mail in a temporary folder and a broker queue cleared
 * beforehand. It then checks the saved lead, its fields and options, the confirmation mail and the
 * queued vendor API message. A second test submits with the required e-mail field empty and
 * expects no lead ids, and a third saves a deploy schedule twice to check the insert and then the
 * update. LeadForm crosses the domain boundary by reference, so only its int array of lead ids
 * comes back to the test.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dto;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Messaging;
using MelraDex.Messaging.Models;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Lead capture on the demo site (seed ids 10000-10999): the lead form's submit as the site's popup calls it, and a
    /// lead deploy schedule.
    /// </summary>
    [Collection("SmtpSink")]
    public class LeadCaptureTests
    {
        /// <summary>
        /// Polls the folder every 100 ms, for about ten seconds, until at least count .eml files
        /// exist. It then returns the text of every file whether or not the count was reached, so a
        /// shortfall shows up in the caller's assertions.
        /// </summary>
        internal static List<string> WaitForMails(string folder, int count)
        {
            for (int i = 0; i < 100 && Directory.GetFiles(folder, "*.eml").Length < count; i++)
            {
                Thread.Sleep(100);
            }
            return Directory.GetFiles(folder, "*.eml").Select(System.IO.File.ReadAllText).ToList();
        }

        /// <summary>The lead form popup's submit, in the ASP.NET application domain.</summary>
        public class LeadForm : MarshalByRefObject
        {
            /// <summary>
            /// Seed fields 10000 to 10003 belong to the lead form: the required e-mail text box,
            /// two more text boxes, and a checkbox list whose value is the comma-separated option
            /// ids 10001 and 10002.
            /// </summary>
            public int[] Submit(string email)
            {
                var leadInfo = new LeadFormPopupLeadInfoDto { SiteId = 10000, LeadType = "10000", CategoryId = "0", VendorId = "1", ContentIds = "1", ContentTypeId = "2" };
                var fields = new List<LeadFormPopupFeild>
                {
                    new LeadFormPopupFeild { Id = 10000, FeildType = (int)FieldType.TextBox, FeildValue = email, IsRequired = true },
                    new LeadFormPopupFeild { Id = 10001, FeildType = (int)FieldType.TextBox, FeildValue = "Ida" },
                    new LeadFormPopupFeild { Id = 10002, FeildType = (int)FieldType.TextBox, FeildValue = "Within 3 months" },
                    new LeadFormPopupFeild { Id = 10003, FeildType = (int)FieldType.CheckBoxList, FeildValue = "10001,10002" },
                };
                // a request to the application from 127.0.0.1
                HttpContext.Current = new HttpContext(new SimpleWorkerRequest("leadform", string.Empty, new StringWriter()));
                // HttpContext.Current is set first so that code reading the current context during
                // Submit sees the same request that is passed in.
                HttpRequest request = HttpContext.Current.Request;
                var leadFormService = ServiceFactory.CreateService<LeadFormService>();
                // After Submit returns, LeadInformation is read to collect the ids of the leads it
                // created.
                leadFormService.Submit(fields, leadInfo, new PublicUserProfile(), new ModuleInformation(), request, "http://localhost:8080/", null, true);
                // LeadInformation stays unset when a field is refused
                return leadFormService.LeadInformation == null ? new int[0] : leadFormService.LeadInformation.Leads.Select(l => l.Id).ToArray();
            }
        }

        [Fact]
        public void SubmitSavesTheLeadWithItsFieldsMailsTheConfirmationAndQueuesTheVendorApiMessage()
        {
            // A unique address on each run means the public user found later by the lead's UserId
            // carries this run's address and not one from an earlier run.
            string email = "lead." + Guid.NewGuid().ToString("N") + "@example.com";
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            string pickup = Path.Combine(Path.GetTempPath(), "melradex-core-tests-pickup-" + Guid.NewGuid().ToString("N"));
            Broker broker = BrokerFactory.GetBroker();
            // The queue is created and then cleared, so the only message left is the one this
            // submit produces, and Receive picks that one up.
            broker.CreateMessageQueue("RealTimeLeadDeployQueueName");
            broker.Clear("RealTimeLeadDeployQueueName");

            List<string> mails;
            int[] leadIds;
            Message queued;
            try
            {
                using (new SmtpSink(smtp.Network.Port, pickup))
                {
                    // Create returns a proxy to a LeadForm in the application domain; Submit runs
                    // there and only the int array crosses back.
                    leadIds = AspNetApplication.Create<LeadForm>().Submit(email);
                    // Waits inside the using block so that the sink is still listening while the
                    // mail arrives.
                    mails = WaitForMails(pickup, 1);
                }
                // The broker message is read outside the sink's using block because it goes
                // through the queue, not SMTP.
                queued = broker.Receive("RealTimeLeadDeployQueueName", 5000);
            }
            finally
            {
                // Deletes the pickup folder even when the submit or the wait throws; the mails
                // were already read into memory.
                Directory.Delete(pickup, true);
            }

            // the lead of product 1 for vendor 1 on site 10000, from a new public user, with its two lead fields
            var leadService = ServiceFactory.CreateService<LeadService>();
            Lead saved = leadService.GetLead(Assert.Single(leadIds));
            // Both arrays follow the same order: site, action, content, vendor, group, lead form.
            // The group id is expected to equal the lead's own id.
            Assert.Equal(new object[] { 10000, 10000, 1, 1, saved.Id, 10000 }, new object[] { saved.SiteId, saved.ActionId, saved.ContentId, saved.VendorId, saved.GroupId, saved.LeadFormId });
            Assert.Equal(email, ServiceFactory.CreateService<UserService>().GetPublicUser(saved.UserId.Value).Email);
            var leadFields = leadService.GetLeadFields(saved.Id).OrderBy(f => f.FieldId).ToList();
            // Only fields 10002 and 10003 are expected as lead fields; the value of field 10000 is
            // checked on the public user instead.
            Assert.Equal(new[] { 10002, 10003 }, leadFields.Select(f => f.FieldId));
            Assert.Equal("Within 3 months", leadFields[0].FieldValue);
            // The checkbox list's value "10001,10002" is expected back as one option row per id on
            // field 10003's lead field. The ids are sorted because the read order is not part of
            // the check.
            Assert.Equal(new[] { 10001, 10002 }, ServiceFactory.CreateService<FieldService>().GetLeadFieldOptionInformationCollection(leadFields[1].Id)
                .Select(o => o.LeadFieldOption.FieldOptionId).OrderBy(i => i));

            // the confirmation, from the lead form's template
            string mail = Assert.Single(mails);
            Assert.Contains("X-Receiver: " + email, mail);
            Assert.Contains("Subject: Your request", mail);
            // The name in the greeting is the value submitted in field 10001.
            Assert.Contains("Dear Ida, thank you for your request to Acme Lab Supplies.", mail);

            // the vendor API message (vendor 1 has EnableRealtimeVendorAPI = 1)
            var apiMessage = Assert.IsType<RealTimeLeadApiMessage>(queued.Payload);
            // Both arrays follow the same order: lead id, vendor, site, API type. The message must
            // point at the lead just saved.
            Assert.Equal(new object[] { saved.Id, 1, 10000, VendorApiType.VendorApi }, new object[] { apiMessage.LeadId, apiMessage.VendorId, apiMessage.SiteId, apiMessage.VendorApiType });
        }

        [Fact]
        public void ARequiredFieldLeftEmptySavesNoLead()
        {
            // the e-mail field is required: without it the form is refused before anything is saved or sent
            Assert.Empty(AspNetApplication.Create<LeadForm>().Submit(string.Empty));
        }

        [Fact]
        public void SaveLeadScheduleInsertsThenUpdatesTheSchedule()
        {
            var leadService = ServiceFactory.CreateService<LeadService>();
            var schedule = new LeadDeploySchedule { SiteId = 10000, Weekday = DayOfWeek.Tuesday, Time = "08:30", Enabled = true };
            leadService.SaveLeadSchedule(schedule);
            // A new schedule has Id 0 before the save; a positive Id afterwards shows that it was
            // inserted and that the id was written back to the object.
            Assert.True(schedule.Id > 0);

            schedule.Time = "09:45";
            schedule.LastEndTime = new DateTime(2026, 1, 6, 9, 50, 0);
            // This save carries the Id from the insert, so it is expected to update that row. The
            // read below finds the row by that id and checks the changed time and LastEndTime,
            // with the weekday unchanged.
            leadService.SaveLeadSchedule(schedule);

            LeadDeploySchedule saved = Assert.Single(leadService.GetLeadDeploySchedules(10000), s => s.Id == schedule.Id);
            Assert.Equal(new object[] { DayOfWeek.Tuesday, "09:45", schedule.LastEndTime }, new object[] { saved.Weekday, saved.Time, saved.LastEndTime });
        }
    }
}

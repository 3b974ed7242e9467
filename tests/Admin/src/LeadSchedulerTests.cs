using System;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using MelraDex.Admin.Util;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The scheduled lead delivery of the demo site (schedule 3000 of the seed) on the MariaDB stand-in, as the admin
    /// site's timer runs it.
    /// </summary>
    [Collection("MariaDB")]
    public class LeadSchedulerTests
    {
        private const string SeedSchedule = "UPDATE lead_deploy_schedule SET weekday = 1, `time` = '06:00', lastEndTime = NULL WHERE id = 3000";

        [Fact]
        public void AScheduleDueTodayDeliversTheSiteLeadsOnceThatDay()
        {
            MariaDb.Execute(LeadDeploymentTests.PresentLeads);
            MariaDb.Execute("UPDATE lead_deploy_schedule SET weekday = " + (int)DateTime.Now.DayOfWeek + ", `time` = '00:00', lastEndTime = NULL WHERE id = 3000");
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            string pickup = Path.Combine(Path.GetTempPath(), "melradex-admin-tests-pickup-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (var sink = new SmtpSink(smtp.Network.Port, pickup))
                {
                    new LeadScheduler().Schedule();
                    // vendor 1's mail; vendor 2 has no contact, so its lead is not sent
                    Assert.Single(Directory.GetFiles(pickup, "*.eml"));
                    Assert.Equal(3L, Convert.ToInt64(MariaDb.Scalar("SELECT COUNT(*) FROM `lead` WHERE id IN (1, 2, 3000) AND lead_status_id = 7")));
                    Assert.Equal(DateTime.Today, Convert.ToDateTime(MariaDb.Scalar("SELECT lastEndTime FROM lead_deploy_schedule WHERE id = 3000")).Date);

                    // the same day again: nothing is sent, even for leads that wait again
                    MariaDb.Execute(LeadDeploymentTests.PresentLeads);
                    new LeadScheduler().Schedule();
                    Assert.Single(Directory.GetFiles(pickup, "*.eml"));
                }
            }
            finally
            {
                MariaDb.Execute(LeadDeploymentTests.PresentLeads);
                MariaDb.Execute(SeedSchedule);
                Directory.Delete(pickup, true);
            }
        }
    }
}

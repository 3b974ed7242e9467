/*
 * Turns spider management on by rewriting the site's web.config. It then sends requests with
 * chosen User-Agent and CF-Connecting-IP headers through AccessGateTests.Get, checking which ones
 * get an access code and which get the About us page. An unknown agent must also arrive on the
 * analyzer queue, read through MessagingService. The finally block puts the original web.config
 * back, and the last check waits until the restarted site lets a blocked agent through again.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using MelraDex.Core.Services;
using MelraDex.Core.Web.Dto.Spider;
using MelraDex.Messaging;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Spider management on the public site, switched on for this run only (the app setting SpiderManagementEnabled),
    /// with the user agents and addresses of the access-gate section of 003_MelraDexCore/db/seed.sql.
    /// </summary>
    [Collection(PublicSite.Collection)]
    public class SpiderManagementTests
    {
        [Fact]
        public void BlockedVisitorsGetTheForbiddenPageAndUnknownOnesAreQueuedForTheAnalyzer()
        {
            string config = PublicSite.SiteFile("web.config");
            string original = File.ReadAllText(config);
            try
            {
                File.WriteAllText(config, original.Replace(
                    "<add key=\"SpiderManagementEnabled\" value=\"false\" />", "<add key=\"SpiderManagementEnabled\" value=\"true\" />"));
                // category-ip number-time-site: 001 UserAgent, 008 IPAddress (stored on the address), or the stored code;
                // an allowed address does not lift the block of its agent
                Assert.Matches("Access code: 001-3325256713-[0-9]{14}-001<",
                    VisitUntil("Access code", "User-Agent: Mozilla/5.0 BadBot/2", "CF-Connecting-IP: 198.51.100.9"));
                Assert.Matches("Access code: 008-3325256770-[0-9]{14}-001<", Visit("CF-Connecting-IP: 198.51.100.66"));
                // This address carries a stored code, so the body shows IP-2002 instead of a
                // computed category-number-time-site code.
                Assert.Contains("Access code: IP-2002<", Visit("CF-Connecting-IP: 198.51.100.77"));
                Assert.Matches("Access code: 001-3325256792-", Visit("CF-Connecting-IP: 198.51.100.88", "User-Agent: BadBot"));
                // An allowed agent with no forwarded address gets the page itself.
                Assert.Contains("The demo site runs on MelraDex.", Visit("User-Agent: GoodBot/1.0"));

                // A fresh GUID makes the agent unique to this run, so the loop below can tell its
                // message from messages left on the queue by earlier visits.
                string agent = "Unknown/" + Guid.NewGuid();
                Assert.Contains("The demo site runs on MelraDex.", Visit("User-Agent: " + agent, "CF-Connecting-IP: 198.51.100.99"));
                var messaging = ServiceFactory.CreateService<MessagingService>();
                RequestInformation queued = null;
                // Messages for other agents are taken off the queue and dropped until the message
                // for this run's agent arrives.
                while (queued == null || queued.UserAgent != agent)
                {
                    // The receive runs on a worker task, so an empty queue fails the test after 30
                    // seconds instead of blocking the run.
                    Task<Message> receive = Task.Run(() => messaging.ReceiveSpiderAnalyzerMessage());
                    Assert.True(receive.Wait(30000), "no request on the SpiderManagement queue");
                    queued = receive.Result.Payload as RequestInformation;
                }
                Assert.Equal("198.51.100.99", queued.IP);
                Assert.Equal("/about-us/", queued.FixedUrl.Url);
                // The queued request keeps both the matched fixed URL and the absolute URL built
                // from the Host header and the port.
                Assert.Equal("http://localhost:8080/about-us/", queued.AbsoluteUrl);
            }
            finally
            {
                File.WriteAllText(config, original);
            }
            // BadBot is blocked only while the setting is on, so the page body shows that the site
            // is running with the restored web.config.
            Assert.Contains("The demo site runs on MelraDex.", VisitUntil("The demo site runs on MelraDex.", "User-Agent: BadBot"));
        }

        // asks again while the site restarts after the change of its web.config
        private static string VisitUntil(string text, params string[] headers)
        {
            // Up to 60 tries one second apart; connection failures during the restart are skipped,
            // and the last body is returned even if the text never appeared, or null if every try
            // failed.
            string body = null;
            for (int i = 0; i < 60; i++)
            {
                try
                {
                    body = Visit(headers);
                    if (body.Contains(text)) break;
                }
                catch (System.Net.WebException)
                {
                }
                System.Threading.Thread.Sleep(1000);
            }
            return body;
        }

        private static string Visit(params string[] headers)
        {
            // Every visit asks for /about-us/, and only the headers change from one call to the
            // next.
            return AccessGateTests.Get("/about-us/", null, headers).Body;
        }
    }
}

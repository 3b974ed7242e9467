/*
 * Checks redirects, sub-homes and documents of the demo site over HTTP, and for a vanity URL also
 * its side effect on the message broker, read through rabbitmqctl. PageViewsQueued counts the
 * messages in QueueContentPageView before and after the vanity request. The plus-one check
 * therefore holds only if nothing else consumes from or adds to that queue between the two counts.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Legacy and vanity URLs, sub-homes and documents of the demo site over HTTP.
    /// </summary>
    [Collection(PublicSite.Collection)]
    public class SiteUrlTests
    {
        [Fact]
        public void LegacyAndVanityUrlsRedirectAndAVanityUrlQueuesItsPageView()
        {
            // A legacy path answers with a relative Location, unlike the canonical redirects,
            // which carry scheme and host.
            Answer legacy = PublicSite.Get("localhost:8080", "/about");
            Assert.Equal(301, legacy.Status);
            Assert.Equal("/about-us/", legacy.Location);

            int queued = PageViewsQueued();
            Answer vanity = PublicSite.Get("localhost:8080", "/go-centrifuge");
            Assert.Equal(301, vanity.Status);
            Assert.Equal("/products/centrifuge-x200/", vanity.Location);
            Assert.Equal(queued + 1, PageViewsQueued());
            // (?m) lets ^ and $ match at each line of rabbitmqctl's tab-separated output, so this
            // finds the exchange named MelraDex with type direct.
            Assert.Matches(@"(?m)^MelraDex\tdirect$", RabbitMq("list_exchanges name type"));
        }

        [Fact]
        public void ASubHomeUrlRendersThePageWithItsSubHome()
        {
            Answer subHome = PublicSite.Get("localhost:8080", "/sub/labs/about-us/");
            Assert.Equal(200, subHome.Status);
            // The rewritten-to marker in the body shows the query the rewriter built: the page id
            // plus shid for the sub-home.
            Assert.Contains("rewritten to /Default.aspx?pageid=4&amp;shid=1001 --", subHome.Body);
            Assert.Contains("<h1>About us</h1>", subHome.Body);
            // the sub-home alone, without a closing slash: its home page
            Assert.Contains("rewritten to /Default.aspx?pageid=1&amp;shid=1001 --", PublicSite.Get("localhost:8080", "/sub/labs").Body);

            // a disabled sub-home: the page alone
            Assert.Contains("rewritten to /Default.aspx?pageid=4 --", PublicSite.Get("localhost:8080", "/sub/archive/about-us/").Body);
        }

        [Fact]
        public void APdfIsServedFromTheSitesDocumentFolder()
        {
            Answer pdf = PublicSite.Get("localhost:8080", "/centrifuge-x200.pdf");
            Assert.Equal(200, pdf.Status);
            Assert.Equal("application/pdf", pdf.ContentType);
            // The PDF body is read as text: it must start with the %PDF- signature and contain the
            // brochure title, while an unknown .pdf name gives a 404.
            Assert.StartsWith("%PDF-", pdf.Body);
            Assert.Contains("Centrifuge X200 brochure", pdf.Body);

            Assert.Equal(404, PublicSite.Get("localhost:8080", "/no-such-brochure.pdf").Status);
        }

        private static int PageViewsQueued()
        {
            // Only the QueueContentPageView row counts; a queue that does not exist yet reads as
            // 0, so a first vanity visit compares 0 with 1.
            Match queue = Regex.Match(RabbitMq("list_queues name messages"), @"(?m)^QueueContentPageView\t(\d+)$");
            return queue.Success ? int.Parse(queue.Groups[1].Value) : 0;
        }

        private static string RabbitMq(string arguments)
        {
            // -q drops rabbitmqctl's informational lines, so only the table rows reach the
            // regexes.
            var start = new ProcessStartInfo("rabbitmqctl", "-q " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, so a full output pipe cannot leave
                // the child process waiting.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}

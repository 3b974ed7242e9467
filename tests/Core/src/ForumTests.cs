/*
 * Subscribes user 7000 to thread 7001 with e-mail alerts on and saves that user's own question
 * without mail. It then saves another user's answer through the mail-sending save and waits for
 * the alert to land in a temporary pickup folder fed by a local SMTP sink. The alert is checked
 * for its receiver, subject, converted body and the post and thread links, and the thread paging
 * is checked against seed data. SendAndReceive owns the sink and the folder for the span of one
 * send, and it deletes the folder whether or not a mail came.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Threading;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Forum posts saved through ForumService, the thread list of a topic, and the alert mail that
    /// a thread's subscriber gets when someone else posts (sent to the SMTP sink on this machine).
    /// </summary>
    public class ForumTests
    {
        [Fact]
        public void APostIsSavedAndItsThreadsSubscriberGetsTheAlertMail()
        {
            MelraDex.Caching.Cache.Instance.Clear();
            var forum = ServiceFactory.CreateService<ForumService>();
            // The subscription is saved before the answer so that the mail-sending save finds a
            // subscriber on thread 7001.
            forum.SaveUserForumThread(new UserForumThread { Enabled = true, UserId = 7000, ForumThreadId = 7001, ReceiveEmailAlert = true });
            var question = new ForumThreadPost { Enabled = true, ForumThreadId = 7001, UserId = 7000, Subject = "How often?", Post = "Every six months?", Status = 1, IsPublicUser = true };
            var answer = new ForumThreadPost { Enabled = true, ForumThreadId = 7001, UserId = 1, Subject = "Re: How often?", Post = "[b]Yearly[/b] is enough for <5 runs", Status = 1, IsPublicUser = true };

            forum.SaveForumThreadPost(question);
            // The condition matches on the answer's id, which is only filled in by the save inside
            // the action; the lambda reads it each time a mail file is checked, not when the
            // lambda is created.
            string mail = SendAndReceive(() => forum.SaveForumThreadPostSendMail(answer), m => m.Contains("ftpid=" + answer.Id));

            Assert.Equal("Every six months?", forum.GetForumThreadPost(question.Id).Post);
            Assert.Equal(1, forum.GetForumThreadPost(answer.Id).UserId);
            Assert.Contains("X-Receiver: forum.reader@example.com", mail);
            Assert.Contains("Subject: Email alert", mail);
            // The [b] tags become <b> HTML while the literal < in the user's text is escaped to
            // &lt;, so the body is HTML with the user text encoded.
            Assert.Contains("<b>Yearly</b> is enough for &lt;5 runs", mail);
            Assert.Contains("http://localhost:8080/forum/post/?fthid=7001&ftpid=" + answer.Id, mail);
            Assert.Contains("http://localhost:8080/forum/thread/?fthid=7001", mail);

            // With one thread to a page, a single row comes back while TotalCount still counts
            // both threads; the later call with other paging arguments expects thread 7000 alone.
            var threads = forum.GetForumThreadsWithPaging(7000, 1, 1);
            Assert.Equal("Pipette calibration intervals", Assert.Single(threads).Title);
            Assert.Equal(2, threads.TotalCount);
            Assert.Equal(7000, forum.GetForumThreadsWithPaging(7000, 2, 10).Single().Id);
        }

        /// <summary>The mail that the action sends (on a thread-pool thread) and that the condition picks.</summary>
        private static string SendAndReceive(System.Action send, Func<string, bool> condition)
        {
            // The sink listens on the port named in the application config's SMTP section, so the
            // code under test reaches it with its normal settings.
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            // A new GUID-named folder for each call keeps mails from other tests and earlier runs
            // out of the search.
            string pickup = Path.Combine(Path.GetTempPath(), "melradex-core-tests-pickup-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (new SmtpSink(smtp.Network.Port, pickup))
                {
                    send();
                    // Polls up to 100 times at 100 ms, about ten seconds, because the mail can
                    // land after send has returned.
                    for (int i = 0; i < 100; i++)
                    {
                        // Other mails may be in the folder as well; the first one whose text
                        // passes the condition wins, and null means keep waiting.
                        string mail = Directory.GetFiles(pickup, "*.eml").Select(System.IO.File.ReadAllText).FirstOrDefault(condition);
                        if (mail != null)
                            return mail;
                        Thread.Sleep(100);
                    }
                }
            }
            finally
            {
                // Runs on success, on timeout and on exceptions alike, after the using block has
                // already disposed the sink.
                Directory.Delete(pickup, true);
            }
            // Reached only when none of the 100 polls found a matching mail.
            throw new TimeoutException("The mail did not come.");
        }
    }
}

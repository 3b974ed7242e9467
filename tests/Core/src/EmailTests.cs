/*
 * Sends the same four mails once per email provider and reads them back from the SMTP sink's
 * pickup folder. Mailer runs inside its own ASP.NET application, created with the EmailProvider
 * setting rewritten, so each provider run gets a fresh application whose config names it; the test
 * side only holds the remote Mailer. Decoded turns base64 bodies back into text and is shared with
 * other tests that read the sink.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Mails of site 10000 through EmailClientFactory: the app setting EmailProvider picks SMTP or SES (its stand-in
    /// hands the mail to System.Net.Mail); both reach the SMTP sink on this machine.
    /// </summary>
    [Collection("SmtpSink")]
    public class EmailTests
    {
        /// <summary>The mails, sent in an application whose app setting EmailProvider is the given one.</summary>
        public class Mailer : MarshalByRefObject
        {
            public static Mailer Create(string provider)
            {
                // The replacement matches the setting's exact text, so the config file must
                // contain it verbatim for the provider to change.
                return AspNetApplication.Create<Mailer>(config => config.Replace("<add key=\"EmailProvider\" value=\"smtp\" />", "<add key=\"EmailProvider\" value=\"" + provider + "\" />"));
            }

            /// <summary>
            /// The tag goes into the first subject, the password and the reset key, so each mail
            /// can be tied to its provider run.
            /// </summary>
            public void SendAll(string tag)
            {
                var emailService = ServiceFactory.CreateService<EmailService>();
                var user = new PublicUserLogin { SiteId = 10000, PublicUserId = 10000, Email = "ida.lab@example.com" };
                var to = new MailAddressCollection { new MailAddress("ops@labs.example") };
                emailService.SendMail(new MailAddress("admin@labs.example"), to, "Status " + tag, "<p>All well</p>", true);
                emailService.EmailRegisteredUser(user, "http://labs.example/profile", "s3cret-" + tag);
                emailService.EmailResetPassword(user, "http://labs.example/", "http://labs.example/reset?key=" + tag);
                var leads = new LeadCollection { new Lead { SiteId = 10000, UserId = 10000, ContentType = ContentType.Product, ContentId = 1, VendorId = 1 } };
                var leadForm = ServiceFactory.CreateService<LeadService>().GetLeadForm(10000, ContentType.Site, 10000, false);
                // The lead confirmation uses the seed's lead form of site 10000 and public user
                // 10000.
                emailService.SendLeadConfirmationEmail(leads, ServiceFactory.CreateService<UserService>().GetPublicUser(10000), leadForm, "http://labs.example/");
            }

            /// <summary>
            /// Returns null on success or the exception's type name and message, so the caller gets
            /// a plain string back across the application boundary.
            /// </summary>
            public string SendMail()
            {
                var to = new MailAddressCollection { new MailAddress("ops@labs.example") };
                try
                {
                    ServiceFactory.CreateService<EmailService>().SendMail(new MailAddress("admin@labs.example"), to, "Status", "<p>All well</p>", true);
                }
                catch (Exception error)
                {
                    return error.GetType().FullName + ": " + error.Message;
                }
                return null;
            }
        }

        // the message with its body decoded where it is base64 (as the SES stand-in sends UTF-8)
        internal static string Decoded(string message)
        {
            // Headers end at the first blank line.
            int body = message.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            // Only the headers are searched for the encoding, so a body that mentions it does not
            // count.
            if (!message.Substring(0, body).Contains("Content-Transfer-Encoding: base64"))
            {
                return message;
            }
            // The body part starts with the blank line itself; removing all whitespace drops it
            // along with the base64 line breaks before decoding, and the blank line is put back
            // between the headers and the decoded text.
            return message.Substring(0, body) + "\r\n\r\n" + Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(message.Substring(body), "\\s", string.Empty)));
        }

        [Theory]
        [InlineData("smtp")]
        [InlineData("ses")]
        public void MailsAndTemplatedMailsReachTheSmtpSinkFilledIn(string provider)
        {
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            string pickup = Path.Combine(Path.GetTempPath(), "melradex-core-tests-pickup-" + Guid.NewGuid().ToString("N"));
            List<string> mails;
            using (new SmtpSink(smtp.Network.Port, pickup))
            {
                Mailer.Create(provider).SendAll(provider);
                // Four mails: the plain one, registration, password reset and lead confirmation.
                mails = LeadCaptureTests.WaitForMails(pickup, 4).Select(Decoded).ToList();
            }
            Directory.Delete(pickup, true);

            Assert.Equal(4, mails.Count);
            // Each Assert.Single also proves its subject appears in exactly one of the mails.
            Assert.Contains("<p>All well</p>", Assert.Single(mails, m => m.Contains("Subject: Status " + provider)));
            string registration = Assert.Single(mails, m => m.Contains("Subject: Thank You For Registering with Lab demo"));
            Assert.Contains("<strong>ida.lab@example.com</strong> and the password <strong>s3cret-" + provider + "</strong>", registration);
            Assert.Contains("<a href=\"http://labs.example/profile\">", registration);
            string reset = Assert.Single(mails, m => m.Contains("Subject: Reset Your Password: Lab demo"));
            Assert.Contains(">http://labs.example/reset?key=" + provider + "</a>", reset);
            string confirmation = Assert.Single(mails, m => m.Contains("Subject: Your request"));
            Assert.Contains("Dear Ida, thank you for your request to Acme Lab Supplies.", confirmation);
            // the SES stand-in gives each message its id
            Assert.All(mails, m => Assert.Equal(provider == "ses", m.Contains(".ses.local>")));
        }

        [Fact]
        public void AnUnknownEmailProviderThrows()
        {
            // An unrecognized provider makes SendMail throw with this message instead of sending.
            Assert.Equal("System.Exception: Invalid Email provider set from the configuration.", Mailer.Create("carrier-pigeon").SendMail());
        }
    }
}

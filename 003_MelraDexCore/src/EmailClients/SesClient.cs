/*
 * Sends a MailMessage either over SMTP to the configured host or through the Amazon SES API,
 * chosen by the smtp flag in SesConfiguration. The SMTP path logs in with the configured access
 * and secret keys, and the API path signs its requests with them. Both paths copy only the sender,
 * the To addresses, the subject and the body, and both send the body as HTML. message.From must be
 * set, because both paths read it without a check.
 */
using System.Linq;
using System.Net;
using System.Net.Mail;
using Amazon;
using Amazon.SimpleEmail;
using Amazon.SimpleEmail.Model;

namespace MelraDex.Core.EmailClients
{
    public class SesClient : IEmailClient
    {
        public void SendMail(MailMessage message)
        {
            // UseSmtp defaults to false, so a section without the smtp attribute takes the API
            // path.
            if (SesConfiguration.Settings.UseSmtp)
            {
                SendUsingSmtp(message);
                return;
            }
            SendUsingSesClient(message);
        }

        private void SendUsingSmtp(MailMessage message)
        {
            string fromAddress = message.From.Address;
            string fromName = message.From.DisplayName;
            string smtpUserName = SesConfiguration.Settings.AccessKey;
            string smtpPassword = SesConfiguration.Settings.SecretKey;
            string host = SesConfiguration.Settings.SmtpHost;
            int port = SesConfiguration.Settings.SmtpPort;
            string subject = message.Subject;
            string body = message.Body;

            // A new message is built instead of sending the original, so attachments, headers and
            // the original IsBodyHtml flag are not carried over.
            MailMessage smtpMessage = new MailMessage
            {
                IsBodyHtml = true,
                From = new MailAddress(fromAddress, fromName)
            };
            // Each recipient is rebuilt from its address alone, which drops display names; CC and
            // BCC recipients are never read.
            foreach (MailAddress recipient in message.To)
            {
                smtpMessage.To.Add(new MailAddress(recipient.Address));
            }
            smtpMessage.Subject = subject;
            smtpMessage.Body = body;

            // The using block disposes the SmtpClient after Send; EnableSsl turns on TLS on the
            // configured port, which is 587 unless set.
            using (SmtpClient client = new SmtpClient(host, port))
            {
                client.Credentials = new NetworkCredential(smtpUserName, smtpPassword);
                client.EnableSsl = true;
                client.Send(smtpMessage);
            }
        }

        private static void SendUsingSesClient(MailMessage message)
        {
            // Source takes the form "DisplayName <Address>"; with an empty display name the string
            // starts with a space before the bracket.
            SendEmailRequest request = new SendEmailRequest
            {
                Source = message.From.DisplayName + " <" + message.From.Address + ">",
                Destination = new Destination
                {
                    ToAddresses = message.To.Select(mailAddress => mailAddress.Address).ToList()
                },
                Message = new Message
                {
                    Subject = new Content(message.Subject),
                    Body = new Body
                    {
                        Html = new Content
                        {
                            Charset = "UTF-8",
                            Data = message.Body
                        }
                    }
                }
            };

            // A new client is made for each message from the configured keys, with
            // RegionEndpoint.GetBySystemName resolving a region system name such as us-east-1.
            using (AmazonSimpleEmailServiceClient client = new AmazonSimpleEmailServiceClient(
                SesConfiguration.Settings.AccessKey,
                SesConfiguration.Settings.SecretKey,
                RegionEndpoint.GetBySystemName(SesConfiguration.Settings.RegionName)))
            {
                client.SendEmail(request);
            }
        }
    }
}

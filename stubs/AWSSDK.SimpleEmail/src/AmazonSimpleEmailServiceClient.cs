// Stand-in for AWSSDK.SimpleEmail (Amazon SES, a hosted service that can't be had): a client whose
// SendEmail hands the message to System.Net.Mail, written from this project's calls. See README,
// "stubs/".
using System;
using System.Configuration;
using System.Net;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;
using Amazon.SimpleEmail.Model;

namespace Amazon.SimpleEmail
{
    /// <summary>
    /// Sends mail the way SES would accept it, through the application's own mail settings: the
    /// config file's &lt;system.net&gt;&lt;mailSettings&gt;&lt;smtp&gt; (an SMTP server, or a pickup
    /// directory where each message is written as an .eml file).
    /// </summary>
    public class AmazonSimpleEmailServiceClient : IDisposable
    {
        private readonly string _accessKeyId;
        private readonly string _secretAccessKey;
        private readonly RegionEndpoint _region;
        private bool _disposed;

        public AmazonSimpleEmailServiceClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region)
        {
            _accessKeyId = awsAccessKeyId;
            _secretAccessKey = awsSecretAccessKey;
            _region = region;
        }

        /// <summary>
        /// Checks the request as SES does (credentials, a sender, at least one recipient, a
        /// subject and a body, valid addresses), then sends it. A refused request and an SMTP
        /// failure both raise <see cref="AmazonSimpleEmailServiceException"/>.
        /// </summary>
        public SendEmailResponse SendEmail(SendEmailRequest request)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The keys are only checked for being non-empty and are never used to sign anything,
            // unlike the AWS SDK, which signs each request with them for SES to verify.
            if (string.IsNullOrEmpty(_accessKeyId) || string.IsNullOrEmpty(_secretAccessKey))
            {
                throw new AmazonSimpleEmailServiceException("The request is not signed: an access key and a secret key are required.");
            }

            if (_region == null)
            {
                throw new AmazonSimpleEmailServiceException("No region endpoint was given.");
            }

            // This id is a local GUID, whereas with SES the service itself assigns the message id
            // that comes back in the response.
            string messageId = Guid.NewGuid().ToString("D");
            using (MailMessage mail = BuildMail(request, messageId))
            {
                try
                {
                    // The message goes out through SmtpClient and the config file's mail settings,
                    // rather than over HTTPS to the region's SES endpoint as the AWS SDK does.
                    using (var smtp = new SmtpClient())
                    {
                        ApplyMailSettings(smtp);
                        smtp.Send(mail);
                    }
                }
                catch (SmtpException ex)
                {
                    throw new AmazonSimpleEmailServiceException("Sending the message failed: " + ex.Message, ex);
                }
            }

            return new SendEmailResponse { MessageId = messageId };
        }

        public void Dispose()
        {
            _disposed = true;
        }

        /// <summary>
        /// Applies the config file's &lt;mailSettings&gt;&lt;smtp&gt; to the client. .NET Framework's
        /// SmtpClient reads them itself, Mono's leaves out the delivery method and pickup
        /// directory, so they are set here in full.
        /// </summary>
        private static void ApplyMailSettings(SmtpClient smtp)
        {
            var settings = ConfigurationManager.GetSection("system.net/mailSettings/smtp") as SmtpSection;
            if (settings == null)
            {
                return;
            }

            smtp.DeliveryMethod = settings.DeliveryMethod;
            if (settings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
            {
                smtp.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
            }
            else if (settings.DeliveryMethod == SmtpDeliveryMethod.Network)
            {
                SmtpNetworkElement network = settings.Network;
                if (!string.IsNullOrEmpty(network.Host))
                {
                    smtp.Host = network.Host;
                }

                smtp.Port = network.Port;
                smtp.EnableSsl = network.EnableSsl;
                if (network.DefaultCredentials)
                {
                    smtp.UseDefaultCredentials = true;
                }
                else if (!string.IsNullOrEmpty(network.UserName))
                {
                    smtp.Credentials = new NetworkCredential(network.UserName, network.Password);
                }
            }
        }

        private MailMessage BuildMail(SendEmailRequest request, string messageId)
        {
            if (string.IsNullOrWhiteSpace(request.Source))
            {
                throw new AmazonSimpleEmailServiceException("Missing required parameter: Source.");
            }

            if (request.Destination == null || request.Destination.ToAddresses == null || request.Destination.ToAddresses.Count == 0)
            {
                throw new AmazonSimpleEmailServiceException("Missing required parameter: Destination (at least one recipient).");
            }

            Message message = request.Message;
            if (message == null || message.Subject == null || message.Subject.Data == null)
            {
                throw new AmazonSimpleEmailServiceException("Missing required parameter: Message.Subject.");
            }

            // Only an HTML body is accepted here; SES also accepts a message with just a text
            // body.
            if (message.Body == null || message.Body.Html == null || message.Body.Html.Data == null)
            {
                throw new AmazonSimpleEmailServiceException("Missing required parameter: Message.Body.");
            }

            var mail = new MailMessage();
            try
            {
                mail.From = ParseAddress(request.Source.Trim(), "Source");
                foreach (string address in request.Destination.ToAddresses)
                {
                    mail.To.Add(ParseAddress(address, "ToAddresses"));
                }

                mail.Subject = message.Subject.Data;
                mail.SubjectEncoding = GetEncoding(message.Subject.Charset);
                mail.Body = message.Body.Html.Data;
                mail.BodyEncoding = GetEncoding(message.Body.Html.Charset);
                mail.IsBodyHtml = true;
                mail.Headers.Add("Message-ID", "<" + messageId + "@" + _region.SystemName + ".ses.local>");
                return mail;
            }
            catch
            {
                mail.Dispose();
                throw;
            }
        }

        private static MailAddress ParseAddress(string address, string parameter)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                throw new AmazonSimpleEmailServiceException("Missing address in " + parameter + ".");
            }

            try
            {
                var parsed = new MailAddress(address);
                if (parsed.Host.IndexOf('.') <= 0)
                {
                    throw new FormatException("The domain has no dot.");
                }

                return parsed;
            }
            catch (FormatException ex)
            {
                throw new AmazonSimpleEmailServiceException("Illegal address in " + parameter + ": " + address, ex);
            }
        }

        private static Encoding GetEncoding(string charset)
        {
            if (string.IsNullOrEmpty(charset))
            {
                return Encoding.UTF8;
            }

            try
            {
                return Encoding.GetEncoding(charset);
            }
            catch (ArgumentException ex)
            {
                throw new AmazonSimpleEmailServiceException("Unknown charset: " + charset, ex);
            }
        }
    }
}

/*
 * Sends the message unchanged through an SmtpClient whose host comes from the SmtpServer app
 * setting; port and credentials keep SmtpClient defaults.
 */
using System.Configuration;
using System.Net.Mail;

namespace MelraDex.Core.EmailClients
{
    public class SmtpEmailClient : IEmailClient
    {
        public void SendMail(MailMessage message)
        {
            new SmtpClient { Host = ConfigurationManager.AppSettings["SmtpServer"] }.Send(message);
        }
    }
}

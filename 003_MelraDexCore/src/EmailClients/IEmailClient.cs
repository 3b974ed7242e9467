using System.Net.Mail;

namespace MelraDex.Core.EmailClients
{
    /// <summary>
    /// Sends a prepared System.Net.Mail.MailMessage. The addresses and content are set by the
    /// caller.
    /// </summary>
    public interface IEmailClient
    {
        /// <summary>
        /// Sends the mail.
        /// </summary>
        /// <param name="message">The message.</param>
        void SendMail(MailMessage message);
    }
}

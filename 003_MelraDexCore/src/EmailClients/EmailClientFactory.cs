/*
 * Chooses the email client from the EmailProvider app setting: "ses" gives an SesClient, "smtp"
 * gives an SmtpEmailClient, and any other value throws.
 */
using System;

namespace MelraDex.Core.EmailClients
{
    public static class EmailClientFactory
    {
        private const string SesProviderKey = "ses";
        private const string SmtpProviderKey = "smtp";

        public static IEmailClient GetEmailClient()
        {
            // Matching is exact and case-sensitive, so "SES" fails; a missing setting reads as
            // null and falls to the default branch.
            switch (EmailProviderConfiguration.EmailProvider)
            {
                case SesProviderKey:
                    return new SesClient();
                case SmtpProviderKey:
                    return new SmtpEmailClient();
                default:
                    throw new Exception("Invalid Email provider set from the configuration.");
            }
        }
    }
}

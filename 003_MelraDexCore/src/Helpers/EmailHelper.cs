/*
 * Sends plain or HTML mail through the IEmailClient returned by EmailClientFactory, and supplies
 * email-provider names and their appSettings values. Each send method follows the same order: set
 * subject, body and HTML flag, set the sender, add recipients, fetch a client, then send inside a
 * try block whose handlers log the failure and return normally, so callers are not told a send
 * failed. The MailMessage lives in a using block and is disposed once the send attempt ends. The
 * send methods differ in where recipients come from and which exception types they catch.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Net.Mail;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.EmailClients;
using MelraDex.Core.Services;

namespace MelraDex.Core.Helpers
{
    public sealed class EmailHelper
    {
        /// <summary>
        /// Names of the two supported email providers, handed out by GetEmailProviders.
        /// </summary>
        public const string MailChimpEmailProvider = "MailChimpEmailProvider";
        public const string CampaignMonitorEmailProvider = "CampaignMonitorEmailProvider";

        public const string MailChimpDateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// appSettings keys that GetProviderParameters reads for MailChimp.
        /// </summary>
        public const string MailChimpApiKey = "MailChimpApiKey";
        public const string MailChimpServiceUrl = "MailChimpServiceUrl";

        /// <summary>
        /// Campaign Monitor appSettings keys; GetProviderParameters also uses them as the keys of
        /// the collection it returns.
        /// </summary>
        public const string CampaignMonitorClientId = "CampaignMonitorClientId";
        public const string CampaignMonitorDefaultList = "CampaignMonitorDefaultList";
        public const string CampaignMonitorConfirmEmail = "CampaignMonitorConfirmEmail";
        public const string CampaignMonitorCustomFieldName = "CampaignMonitorCustomFieldName";
        
        /// <summary>
        /// Gets the email providers.
        /// </summary>
        public static string[] GetEmailProviders()
        { 
            // A new array is built on each call, so a caller that changes it doesn't alter what
            // later callers get.
            return new[] { MailChimpEmailProvider, CampaignMonitorEmailProvider };        
        }

        /// <summary>
        /// Mails every administrator of the given site, taking the addresses from
        /// ContactService.GetAdminEmails; with no administrators, no message is built and no client
        /// is fetched.
        /// </summary>
        public static void SendMailtoSiteAdmin(int siteId, string fromEmailAddress, string subject, string body, bool isBodyHtml)
        {
            //Gets the email addresses of the sites administrators
            List<string> toEmailAddresses = ServiceFactory.CreateService<ContactService>().GetAdminEmails(siteId);
            if (0 < toEmailAddresses.Count)
            {
                using (MailMessage message = new MailMessage())
                {
                    message.Subject = subject;
                    message.IsBodyHtml = isBodyHtml;
                    message.Body = body;
                    message.From = new MailAddress(fromEmailAddress);
                    // All administrators go into the To list of one message rather than separate
                    // messages, so each recipient sees the others.
                    foreach (string toAddress in toEmailAddresses)
                    {
                        message.To.Add(new MailAddress(toAddress));
                    }

                    IEmailClient emailClient = EmailClientFactory.GetEmailClient();

                    // Only the send is guarded: the MailAddress constructors above run before the
                    // try block, so a malformed sender or recipient address throws to the caller
                    // instead of being logged.
                    try
                    {
                        emailClient.SendMail(message);
                    }
                    catch (SmtpException se)
                    {
                        Log.Error(se, "Send mail to site admin failed due to SMTP server error.");
                    }
                    catch (InvalidOperationException ioe)
                    {
                        Log.Error(ioe, "Send mail to site admin failed due to invalid operation.");
                    }
                    catch (ArgumentNullException ane)
                    {
                        Log.Error(ane, "Send mail to site admin failed due to null arguments.");
                    }
                }
            }
        }

        /// <summary>
        /// Sends one message to a single recipient and logs the same three exception types as the
        /// site-admin mail.
        /// </summary>
        public static void SendMailtoForumAbuse(string fromEmailAddress, string toEmailAddress, string subject, string body, bool isBodyHtml)
        {
            using (MailMessage message = new MailMessage())
            {
                message.Subject = subject;
                message.IsBodyHtml = isBodyHtml;
                message.Body = body;
                message.From = new MailAddress(fromEmailAddress);
                message.To.Add(new MailAddress(toEmailAddress));                

                IEmailClient emailClient = EmailClientFactory.GetEmailClient();

                try
                {
                    emailClient.SendMail(message);
                }
                catch (SmtpException se)
                {
                    Log.Error(se, "Sending forum abuse mail failed due to SMTP server error.");
                }
                catch (InvalidOperationException ioe)
                {
                    Log.Error(ioe, "Sending forum abuse mail failed due to invalid operation.");
                }
                catch (ArgumentNullException ane)
                {
                    Log.Error(ane, "Sending forum abuse mail failed due to null arguments.");
                }                
            }
        }


        /// <summary>
        /// Recipients come from the EmailAddress of each Email in the collection. Unlike the two
        /// methods above, only SmtpException and InvalidOperationException are caught, and they are
        /// logged without a message text; any other exception reaches the caller.
        /// </summary>
        public static void SendMail(string fromAddress, EmailCollection toAddresses, string subject, string body, bool isBodyHtml)
        {
            using (MailMessage message = new MailMessage())
            {
                message.Subject = subject;
                message.IsBodyHtml = isBodyHtml;
                message.Body = body;
                message.From = new MailAddress(fromAddress);

                foreach (Email toAddress in toAddresses)
                {
                    message.To.Add(new MailAddress(toAddress.EmailAddress));
                }

                IEmailClient emailClient = EmailClientFactory.GetEmailClient();

                try
                {
                    emailClient.SendMail(message);
                }
                catch (SmtpException se)
                {
                    Log.Error(se);
                }
                catch (InvalidOperationException ioe)
                {
                    Log.Error(ioe);
                }
            }
        }

        public static void SendMail(string fromAddress, string toAddresses, string subject, string body, bool isBodyHtml)
        {
            using (MailMessage message = new MailMessage())
            {
                message.Subject = subject;
                message.IsBodyHtml = isBodyHtml;
                message.Body = body;
                message.From = new MailAddress(fromAddress);

                foreach (string toAddress in toAddresses.Split(','))
                {
                    message.To.Add(new MailAddress(toAddress));
                }

                IEmailClient emailClient = EmailClientFactory.GetEmailClient();

                try
                {
                    emailClient.SendMail(message);
                }
                catch (SmtpException se)
                {
                    Log.Error(se);
                }
                catch (InvalidOperationException ioe)
                {
                    Log.Error(ioe);
                }
            }
        }

        /// <summary>
        /// Gets the name of the content type.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        public static string GetContentTypeName(ContentType contentType)
        {
            // ProductSpecifications gets a spaced label; every other value is shown by its enum
            // member name.
            return contentType == ContentType.ProductSpecifications ? "Product Specifications" : contentType.ToString();
        }

        /// <summary>
        /// The class has only static and constant members, and the private constructor keeps it
        /// from being instantiated.
        /// </summary>
        private EmailHelper()
        {
        }

        /// <summary>
        /// Gets the provider parameters.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public static NameValueCollection GetProviderParameters(EmailProvider provider)
        {
            var providerParam = new NameValueCollection();
            // Missing settings become empty strings rather than null, so consumers can read every
            // key. Providers other than these two get an empty collection.
            switch (provider)
            {
                case EmailProvider.MailChimp:
                    // MailChimp values are stored under the short keys ApiKey and ServiceUrl, not
                    // under their appSettings key names as the Campaign Monitor values are.
                    providerParam.Add("ApiKey", ConfigurationManager.AppSettings[MailChimpApiKey] ?? string.Empty);
                    providerParam.Add("ServiceUrl", ConfigurationManager.AppSettings[MailChimpServiceUrl] ?? string.Empty);
                    break;
                case EmailProvider.CampaignMonitor:
                    providerParam.Add(CampaignMonitorClientId, ConfigurationManager.AppSettings[CampaignMonitorClientId] ?? string.Empty);
                    providerParam.Add(CampaignMonitorConfirmEmail, ConfigurationManager.AppSettings[CampaignMonitorConfirmEmail] ?? string.Empty);
                    providerParam.Add(CampaignMonitorCustomFieldName, ConfigurationManager.AppSettings[CampaignMonitorCustomFieldName] ?? string.Empty);
                    providerParam.Add(CampaignMonitorDefaultList, ConfigurationManager.AppSettings[CampaignMonitorDefaultList] ?? string.Empty);
                    break;
            }

            return providerParam;
        }
    }
}

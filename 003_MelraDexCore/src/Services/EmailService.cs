/*
 * Builds and sends the platform's outgoing emails: password mails, registration and reset mails,
 * lead confirmations, review notices, task status mails, report mails and forwarded content. Most
 * public methods gather data through services made by ServiceFactory, assemble an HTML body by
 * string concatenation or HtmlTextWriter, and hand it to one of the two SendMail overloads. Both
 * overloads build a MailMessage and either send it on the calling thread or pass it to a new
 * background thread running SendMailAsynchronously. Whichever path runs is responsible for
 * disposing the message. Sender addresses come from GetFromEmailAddress or its product and article
 * variants, which derive a domain from the site's primary alias or cleaned site name.
 */
namespace MelraDex.Core.Services
{
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Web;
    using System.Web.UI;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;
    using MelraDex.Core.EmailClients;
    using MelraDex.Core.Helpers;
    using MelraDex.Core.Templating;

    /// <summary>
    /// Provides methods to perform email requests
    /// </summary>
    public class EmailService : ServiceBase, IEmailService
    {
        #region Constant Fields

        /// <summary> Comma Seperater </summary>
        private const char CommaSeperater = ',';

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the copyright message.
        /// </summary>
        /// <param name="site">The site.</param>
        /// <returns>Copy right message</returns>
        public string GetCopyrightMessage(Site site)
        {
            var message = new StringBuilder();
            message.Append("&copy; ");
            // A site created in an earlier year gets a range from its creation year to the current
            // year; one whose recorded creation year is the current year or later gets the current
            // year alone.
            if (site.Created.Year >= DateTime.Today.Year)
            {
                message.Append(DateTime.Today.Year.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                message.Append(site.Created.Year.ToString() + "-" + DateTime.Today.Year.ToString());
            }

            message.Append(" DorriRia, Inc.");

            return message.ToString();
        }

        /// <summary>
        /// Gets the user profile email body.
        /// </summary>
        /// <param name="excelFileDetails">The excelfile details.</param>
        /// <returns>Public user detail in html format for email body</returns>
        private static string GetPublicUserDetailEmailBodySummary(PublicUserDetailExcelSummaryCollection excelFileDetails)
        {
            // Renders a two-column table, with a site column and a public user count column, into
            // a string for the report mail built by EmailPublicUserDetailExcel.
            var stringwriter = new StringWriter(CultureInfo.InvariantCulture);
            var table = new HtmlTextWriter(stringwriter);
            // HtmlTextWriter queues attributes added with AddAttribute and attaches them to the
            // next RenderBeginTag call, so each AddAttribute must come right before the tag it
            // styles.
            table.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            table.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "2");
            table.AddAttribute(HtmlTextWriterAttribute.Style, "border-left:solid 1px #ccc; border-top:solid 1px #bbb; border-bottom:solid 1px #bbb;");
            table.RenderBeginTag(HtmlTextWriterTag.Table);

            // Header Row
            table.RenderBeginTag(HtmlTextWriterTag.Tr);
            // The header style is shared by both header cells, so it is queued once for each cell.
            string styleValue = "border-right:solid 1px #bbb; border-left:none; border-bottom:solid 3px " +
                                     "#bbb; border-collapse:collapse; background:#dddddd; color:#000000; font-weight:bold; " +
                                     "font-size:12px; font-family:Arial;";
            
            table.AddAttribute(HtmlTextWriterAttribute.Style, styleValue);
            table.RenderBeginTag(HtmlTextWriterTag.Td);
            table.Write("Site");
            table.RenderEndTag();

            table.AddAttribute(HtmlTextWriterAttribute.Style, styleValue);
            table.RenderBeginTag(HtmlTextWriterTag.Td);
            table.Write("Public User Count");
            table.RenderEndTag();

            // Closes the header row; each RenderEndTag closes the most recently opened tag, so the
            // begin and end calls must stay balanced.
            table.RenderEndTag();

            // Adds one row per summary entry in collection order; an empty collection yields a
            // table with only the header row.
            foreach (PublicUserDetailExcelSummary summaryDetail in excelFileDetails)
            {
                table.RenderBeginTag(HtmlTextWriterTag.Tr);
                table.AddAttribute(HtmlTextWriterAttribute.Style, "border-right:solid 1px #bbb; font-size:12px; font-family:Arial;");
                table.RenderBeginTag(HtmlTextWriterTag.Td);
                table.Write(summaryDetail.Site.Name);
                table.RenderEndTag();

                table.AddAttribute(HtmlTextWriterAttribute.Style, "border-right:solid 1px #bbb; font-size:12px; font-family:Arial;");
                table.RenderBeginTag(HtmlTextWriterTag.Td);
                table.Write(summaryDetail.UserCount.ToString(CultureInfo.InvariantCulture));
                table.RenderEndTag();

                table.RenderEndTag();
            }

            // Closes the table, after which the StringWriter holds the finished markup.
            table.RenderEndTag();
            return stringwriter.ToString();
        }

        /// <summary>
        /// Methods to email password to registered user
        /// </summary>
        /// <param name="password">Password</param>
        /// <param name="user">User</param>
        public void EmailPassword(string password, PublicUserLogin user)
        {
            // Get site
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            // The user's SiteId selects the site whose name and aliases appear in the mail.
            Site siteObj = siteService.GetSite(user.SiteId);

            // Get site urls
            HttpAliasCollection siteUrls = siteService.GetHttpAliasCollectionBySiteId(siteObj.Id);

            // Set mail addresses
            MailAddress fromAddress = new MailAddress(this.GetFromEmailAddress(siteObj));
            // The recipient is the user's own email, wrapped in a collection to match the SendMail
            // overload that takes several recipients.
            MailAddressCollection toAddress = new MailAddressCollection();
            toAddress.Add(new MailAddress(user.Email));

            // Mail body
            string subject = "Password for " + this.GetPascalCaseText(siteObj.Name);
            StringBuilder body = new StringBuilder();
            body.Append("Your password for " + this.GetPascalCaseText(siteObj.Name) + " <br />");
            body.Append("<b>Password : </b>" + password + " <br />");
            body.Append("Use below URLs to access " + this.GetPascalCaseText(siteObj.Name) + " <br />");
            // Lists one http link per alias of the site, so a site with three aliases gets three
            // links.
            foreach (HttpAlias alias in siteUrls)
            {
                body.Append("<a href=\"http://" + alias.HttpAliasName + "\">http://" + alias.HttpAliasName + "</a><br />");
            }

            // Sent on a background thread with no attachments.
            this.SendMail(fromAddress, toAddress, subject, body.ToString(), true, true, null);
        }

        /// <summary>
        /// Gets the email logo URL.
        /// </summary>
        /// <param name="site">The site.</param>
        /// <param name="siteUrl">The site URL.</param>
        /// <returns>Returns the email brand logo url</returns>
        public string GetEmailLogoUrl(Site site, string siteUrl)
        {
            // Builds the logo address from the site URL plus a per-site media path ending in the
            // fixed file name EmailLogo.gif, so each site id gets its own logo folder.
            string logoUrl = siteUrl;
            if (logoUrl[logoUrl.Length - 1] == '/')
            {
                logoUrl += "/";
            }

            logoUrl += "/Media/" + site.Id.ToString() + "/Images/EmailLogo.gif";
            return logoUrl;
        }

        /// <summary>
        /// Methods to email registered user
        /// </summary>
        /// <param name="user">User information</param>
        /// <param name="editUserProfileUrl">Edit user profile url</param>
        /// <param name="password">password</param>
        public void EmailRegisteredUser(PublicUserLogin user, string editUserProfileUrl, string password)
        {
            // Chooses the registration template and renders it for the user before sending.
            string htmlContent = string.Empty;
            UserService userService = ServiceFactory.CreateService<UserService>();
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            // A site-level registration confirmation template takes priority; the default template
            // from ScriptingContent is used when the parameter is missing or its value is empty.
            SiteParameter regisTempParam = siteService.GetSiteParameter(user.SiteId, ParameterType.SiteRegistrationConfirmationTemplate);
            Site siteObj = siteService.GetSite(user.SiteId);
            // UserService fills the template with the user's data, the profile edit URL and the
            // password.
            htmlContent = userService.ProcessUserRegistrationHtmlTemplate(
                                                                            user.PublicUserId,
                                                                            editUserProfileUrl,
                                                                            password, 
                                                                            regisTempParam != null && !string.IsNullOrEmpty(regisTempParam.ParameterValue) ? regisTempParam.ParameterValue : ScriptingContent.GetDefaultUserRegistrationEmail());

            // The display name on the sender is the site name with its first letter capitalised.
            MailAddress fromAddress = new MailAddress(this.GetFromEmailAddress(siteObj), this.GetPascalCaseText(siteObj.Name));
            MailAddressCollection toAddress = new MailAddressCollection();
            toAddress.Add(new MailAddress(user.Email));

            // Sent as HTML on a background thread.
            string subject = "Thank You For Registering with " + this.GetPascalCaseText(siteObj.Name);
            this.SendMail(fromAddress, toAddress, subject, htmlContent, true, true, null);
        }

        /// <summary>
        /// Gets the from email address.
        /// </summary>
        /// <param name="site">The site.</param>
        /// <returns>From email address</returns>
        public string GetFromEmailAddress(Site site)
        {
            // Picks the sender domain from the site's primary alias when that alias looks like a
            // host name, otherwise from the cleaned site name.
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            HttpAlias httpAlias = siteService.GetPrimaryHttpAlias(site.Id);
            // Unanchored pattern for four dot-separated groups of one to three digits; any alias
            // containing such a dotted number sequence is treated as an IP address and skipped.
            string regex = @"(?:[0-9]{1,3}\.){3}[0-9]{1,3}"; 
            if (httpAlias != null && !string.IsNullOrEmpty(httpAlias.HttpAliasName) && !Regex.IsMatch(httpAlias.HttpAliasName, regex))
            {
                return "admin@" + httpAlias.HttpAliasName.Replace("www.", string.Empty).Replace("WWW.", string.Empty);
            }
            else
            {
                // Fallback when there is no primary alias, its name is empty, or it matches the IP
                // pattern: the site name runs through RemoveSpecialCharacters and ".com" is
                // appended as the domain.
                return "admin@" + this.RemoveSpecialCharacters(site.Name) + ".com";
            }
        }

        /// <summary>
        /// Gets the from email address.
        /// </summary>
        /// <param name="siteId">The siteId.</param>
        /// <returns>From email address</returns>
        public string GetFromEmailAddress(int siteId)
        {
            // Looks up the site by id and defers to the Site overload, so both overloads yield the
            // same address for the same site.
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            Site site = siteService.GetSite(siteId);
            return this.GetFromEmailAddress(site);
        }

        /// <summary>
        /// Methods to email reset password instructions
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="siteUrl">Site url</param>
        /// <param name="passwordResetUrl">Password reset url</param>
        public void EmailResetPassword(PublicUserLogin user, string siteUrl, string passwordResetUrl)
        {
            // Builds the reset password mail from three optional site parameters, each with a
            // built-in fallback.
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            Site site = siteService.GetSite(user.SiteId);

            // The subject, header and body text can each be customised per site through these
            // parameters; any that are missing come back null.
            SiteParameter resetPasswordSubject = siteService.GetSiteParameter(site.Id, ParameterType.ResetPasswordEmailSubjectHeader);
            SiteParameter header = siteService.GetSiteParameter(site.Id, ParameterType.ResetPasswordEmailHeader);
            SiteParameter resetPasswordEmailBody = siteService.GetSiteParameter(site.Id, ParameterType.ResetPasswordEmailBody);

            // The null-conditional reads turn a missing parameter into null, so the empty checks
            // below cover both a missing parameter and one with an empty value.
            string emailSubject = resetPasswordSubject?.ParameterValue;
            string emailheader = header?.ParameterValue;
            string emailBody = resetPasswordEmailBody?.ParameterValue;

            if (string.IsNullOrEmpty(emailSubject))
            {
                // The default subject appends the site name with its first letter capitalised.
                emailSubject = "Reset Your Password: " + this.GetPascalCaseText(site.Name);
            }
 
            if (string.IsNullOrEmpty(emailheader))
            {
                emailheader = "<strong>Reset your password,</strong>";
            }
  
            if (string.IsNullOrEmpty(emailBody))
            {
                emailBody = "<!---->Thank you for resetting your password.  Please click on the link below (or paste it in your browser window) to enter a new password.";
            }

            StringBuilder resetPasswordHtml = new StringBuilder();
            resetPasswordHtml.Append("<html>");
            resetPasswordHtml.Append("<body vlink=\"#2782D1\" alink=\"#2782D1\" style=\"font-family:Arial, Helvetica, sans-serif; font-size:14px; color: #333333; background-color:#ffffff;\">");
            resetPasswordHtml.Append("<div align=\"center\">");
            resetPasswordHtml.Append("<table width=\"600\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
            resetPasswordHtml.Append("<tr>");
            resetPasswordHtml.Append("<td style=\"border:1px solid #cccccc;\">");
            resetPasswordHtml.Append("<table width=\"600\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
            resetPasswordHtml.Append("<tr>");
            resetPasswordHtml.Append("<td width=\"20\">");
            resetPasswordHtml.Append("&nbsp;");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("<td align=\"left\" width=\"560\" height=\"150\" style=\"color:#503f34; border-bottom: 1px solid #cccccc;\">");
            // The logo links back to siteUrl; its image address comes from GetEmailLogoUrl, so
            // siteUrl must not be empty, because that method reads its last character.
            resetPasswordHtml.Append("<a href=\"" + siteUrl + "\" target=\"_blank\" title=\"Return to " + this.GetPascalCaseText(site.Name) + "\"><img src=\"" + this.GetEmailLogoUrl(site, siteUrl) + "\" width=\"252\" height=\"98\" alt=\"" + this.GetPascalCaseText(site.Name) + "\" border=\"0\" /></a>");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("<td width=\"20\">");
            resetPasswordHtml.Append("&nbsp;");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("</tr>");
            resetPasswordHtml.Append("<tr>");
            resetPasswordHtml.Append("<td>");
            resetPasswordHtml.Append("&nbsp;");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("<td align=\"left\" style=\"font-family:Arial, Helvetica, sans-serif; font-size: 14px; line-height:18px; color:#333333; padding-top: 25px;\">");
            resetPasswordHtml.Append("<div style=\"margin-bottom: 32px; font-family:Arial, Helvetica, sans-serif; font-size:20px; color:#333333;\">");
            // Header and body text are inserted as raw HTML, so site parameters may contain
            // markup.
            resetPasswordHtml.Append(emailheader);
            resetPasswordHtml.Append("</div>");
            resetPasswordHtml.Append(emailBody);
            resetPasswordHtml.Append("<br/>");
            resetPasswordHtml.Append("<br/>");
            // The reset URL is used both as the link target and as the visible text, so users can
            // copy it when the link is not clickable.
            resetPasswordHtml.Append("<a href=\"" + passwordResetUrl + "\" target=\"_blank\" style=\"text-decoration: underline; color:#2782D1;\" title=\"Reset Password\">" + passwordResetUrl + "</a>");
            resetPasswordHtml.Append("<br/>");
            resetPasswordHtml.Append("<br/>");
            resetPasswordHtml.Append("<br/>");
            resetPasswordHtml.Append("<br/>");
            resetPasswordHtml.Append("Regards,");
            resetPasswordHtml.Append("<br/>");
            resetPasswordHtml.Append("<br/>");
            resetPasswordHtml.Append("<strong>The " + this.GetPascalCaseText(site.Name) + " Team</strong>");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("<td>");
            resetPasswordHtml.Append("&nbsp;");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("</tr>");
            resetPasswordHtml.Append("<tr>");
            resetPasswordHtml.Append("<td width=\"20\" height=\"100\">");
            resetPasswordHtml.Append("&nbsp;");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("<td width=\"560\" height=\"100\">");
            resetPasswordHtml.Append("&nbsp;");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("<td width=\"20\" height=\"100\">");
            resetPasswordHtml.Append("&nbsp;");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("</tr>");
            resetPasswordHtml.Append("</table>");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("</tr>");
            resetPasswordHtml.Append("</table>");
            resetPasswordHtml.Append("<table width=\"590\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
            resetPasswordHtml.Append("<tr>");
            resetPasswordHtml.Append("<td width=\"300\" height=\"30\" align=\"left\" style=\"font-family: Arial, Helvetica, sans-serif; color:#666666; text-align:left; font-size:11px;\">");
            resetPasswordHtml.Append(this.GetCopyrightMessage(site));
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("<td width=\"290\" height=\"30\" align=\"right\" style=\"font-family: Arial, Helvetica, sans-serif; color:#666666; text-align:right; font-size:11px;\">");
            // The footer link text is the lower-cased site name with ".com" appended, while the
            // link itself points to siteUrl.
            resetPasswordHtml.Append("<a href=\"" + siteUrl + "\" target=\"_blank\" style=\"text-decoration: underline; color:#2782D1\" title=\"" + site.Name.ToLowerInvariant() + ".com\">" + site.Name.ToLowerInvariant() + ".com</a>");
            resetPasswordHtml.Append("</td>");
            resetPasswordHtml.Append("</tr>");
            resetPasswordHtml.Append("</table>");
            resetPasswordHtml.Append("</div>");
            resetPasswordHtml.Append("</body>");
            resetPasswordHtml.Append("</html>");

            // The sender is the derived from-address with the capitalised site name as display
            // name.
            MailAddress fromAddress = new MailAddress(this.GetFromEmailAddress(site), this.GetPascalCaseText(site.Name));
            MailAddressCollection toAddress = new MailAddressCollection();
            toAddress.Add(new MailAddress(user.Email));

            string subject = emailSubject;

            // Sent as HTML on a background thread with no attachments.
            this.SendMail(fromAddress, toAddress, subject, resetPasswordHtml.ToString(), true, true, null);
        }

        /// <summary>
        /// Get Display string for text in pascal case.
        /// </summary>
        /// <param name="text">Text for data conversion</param>
        /// <returns>Data base string</returns>
        public string GetPascalCaseText(string text)
        {
            // Upper-cases only the first character with the current culture and leaves the rest
            // untouched, so "melra dex" becomes "Melra dex"; null and empty strings are returned
            // unchanged.
            if (!string.IsNullOrEmpty(text))
            {
                return text[0].ToString().ToUpper(CultureInfo.CurrentCulture) + text.Substring(1, text.Length - 1);
            }

            return text;
        }

        /// <summary>
        /// Method used to send mail use. this should only be called by threads through ParameterizedThreadStart
        /// </summary>
        public void SendMailAsynchronously(object data)
        {
            // Runs as the body of the background thread started by the SendMail overloads, with
            // the MailMessage passed in as the thread argument.
            string exc = string.Empty;

            // A thread argument that is not a MailMessage makes the cast yield null, and the
            // method then does nothing.
            MailMessage mail = data as MailMessage;

            if (mail != null)
            {
                // Sending goes through the client from EmailClientFactory. SMTP, SES, invalid
                // operation and null argument failures are logged with the subject and then
                // swallowed, because no caller is waiting on this thread.
                try
                {
                    EmailClientFactory.GetEmailClient().SendMail(mail);
                }
                catch (SmtpException ex)
                {
                    exc = "Sending mail failed subject:" + mail.Subject + "due to SMTP server error.";
                    Log.Error(ex, exc);
                }
                catch (Amazon.SimpleEmail.AmazonSimpleEmailServiceException ex)
                {
                    exc = "Sending mail failed subject:" + mail.Subject + "due to aws SES error.";
                    Log.Error(ex, exc);
                }
                catch (InvalidOperationException ex)
                {
                    exc = "Sending mail failed subject:" + mail.Subject + "due to invalid operation.";
                    Log.Error(ex, exc);
                }
                catch (ArgumentNullException ex)
                {
                    exc = "Sending mail failed subject:" + mail.Subject + "due to null arguments.";
                    Log.Error(ex, exc);
                }
                finally
                {
                    if (mail != null)
                    {
                        // The thread owns the message once it is started, so it disposes it, along
                        // with any attachments, after the send attempt whether or not it failed.
                        mail.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// The Main method to perform mail sending .This will also determine email as synchronously or asynchronously.
        /// </summary>
        /// <param name="fromAddress">FromAddress</param>
        /// <param name="toAddress">ToAddress</param>
        /// <param name="subject">Subject</param>
        /// <param name="body">Body</param>
        /// <param name="isBodyHtml">Determine the body html content or not</param>
        /// <param name="isAsynchronously">specifies weater to send queue the email for asynchronously or not.</param>
        /// <param name="attachmentPaths">Attachment paths that need to be added in email</param>
        public void SendMail(MailAddress fromAddress, MailAddressCollection toAddress, string subject, string body, bool isBodyHtml, bool isAsynchronously = false, StringCollection attachmentPaths = null)
        {
            // Builds a message for several recipients with optional file attachments, then sends
            // it on this thread or hands it to a background thread.
            string exc = string.Empty;

            MailMessage mail = new MailMessage();
            mail.From = fromAddress;

            // Copies every address from the supplied collection into the message's To list; an
            // empty collection leaves To empty.
            foreach (MailAddress mailAdd in toAddress)
            {
                mail.To.Add(mailAdd);
            }

            mail.Subject = subject;
            mail.IsBodyHtml = isBodyHtml;
            mail.Body = body;

            if (attachmentPaths != null)
            {
                // Each path is opened as a file attachment; the attachments are released when the
                // message is disposed.
                foreach (string attachment in attachmentPaths)
                {
                    Attachment mailAttachment = new Attachment(attachment);
                    mail.Attachments.Add(mailAttachment);
                }
            }

            // If Asynchronously execution is required, re direct back to self with new thread
            if (isAsynchronously)
            {
                // Kicks of new thread and send mail
                ParameterizedThreadStart starter = new ParameterizedThreadStart(this.SendMailAsynchronously);
                // Background threads do not keep the process alive, so a pending asynchronous send
                // can be cut short if the process exits first.
                Thread thread = new Thread(starter);
                thread.IsBackground = true;
                thread.Start(mail);

                // Returns without disposing the message, because the background thread now owns it
                // and disposes it in SendMailAsynchronously.
                return;
            }

            // Synchronous path: failures of the four caught exception types are logged and not
            // rethrown, so the caller cannot tell whether the mail went out.
            try
            {
                EmailClientFactory.GetEmailClient().SendMail(mail);
            }
            catch (SmtpException ex)
            {
                exc = "Sending mail failed subject:" + subject + "due to SMTP server error.";
                Log.Error(ex, exc);
            }
            catch (Amazon.SimpleEmail.AmazonSimpleEmailServiceException ex)
            {
                exc = "Sending mail failed subject:" + mail.Subject + "due to aws SES error.";
                Log.Error(ex, exc);
            }
            catch (InvalidOperationException ex)
            {
                exc = "Sending mail failed subject:" + subject + "due to invalid operation.";
                Log.Error(ex, exc);
            }
            catch (ArgumentNullException ex)
            {
                exc = "Sending mail failed subject:" + subject + "due to null arguments.";
                Log.Error(ex, exc);
            }
            finally
            {
                // The message is disposed after the send attempt on every path through the try
                // block.
                mail.Dispose();
            }
        }

        /// <summary>
        /// Gets the SMTP client.
        /// </summary>
        /// <returns>SMTP client</returns>
        public SmtpClient GetSmtpClient()
        {
            // Builds an SMTP client whose host is read from the SmtpServer app setting; no other
            // client settings are applied here.
            SmtpClient client = new SmtpClient()
            {
                Host = ConfigurationManager.AppSettings["SmtpServer"]
            };

            return client;
        }

        /// <summary>
        /// Get Article from address
        /// </summary>
        /// <param name="site">Site</param>
        /// <returns>From address string for the Article</returns>
        public string GetArticleFromEmailAddress(Site site)
        {
            // Sender for article mails: a no-reply mailbox on the cleaned site name with ".com"
            // appended.
            return "no-reply@" + this.RemoveSpecialCharacters(site.Name) + ".com";
        }

        /// <summary>
        /// Get product from address
        /// </summary>
        /// <param name="site">Site</param>
        /// <returns>From address string for the product</returns>
        public string GetProductFromEmailAddress(Site site)
        {
            // Built the same way as the article sender, so both return the same address for a
            // given site; SendEmailToFriend uses this one.
            return "no-reply@" + this.RemoveSpecialCharacters(site.Name) + ".com";
        }

        /// <summary>
        /// Sends the lead confirmation email to the public user
        /// </summary>
        /// <param name="leads">List of quote requests</param>
        /// <param name="user">Public user</param>
        /// <param name="leadForm">Lead form</param>
        /// <param name="siteUrl">Site url</param>
        public void SendLeadConfirmationEmail(LeadCollection leads, PublicUser user, LeadForm leadForm, string siteUrl)
        {
            // Nothing is sent when the lead collection is empty; otherwise the first lead's SiteId
            // decides the site for the whole mail.
            if (leads.Count > 0)
            {
                LeadService leadService = ServiceFactory.CreateService<LeadService>();
                SiteService siteService = ServiceFactory.CreateService<SiteService>();
                Site site = siteService.GetSite(leads[0].SiteId);

                string htmlContent = string.Empty;
                // The form's own confirmation template is rendered only when the form has one.
                if (!string.IsNullOrEmpty(leadForm.ConfirmationEmailTemplate))
                {
                    htmlContent = leadService.ProcessLeadConfirmationEmail(leads, leadForm, site.Id);
                }

                // Falls back to the built-in layout both when the form has no template and when
                // rendering it produced an empty result.
                if (string.IsNullOrEmpty(htmlContent))
                {
                    htmlContent = this.GetStandardLeadConfirmationTemplate(leads, leadForm, site, siteUrl);
                }

                // Unlike the other senders here, the display name is the raw site name, not the
                // capitalised one.
                MailAddress fromAddress = new MailAddress(this.GetFromEmailAddress(site), site.Name);
                MailAddressCollection toAddress = new MailAddressCollection();
                toAddress.Add(new MailAddress(user.Email));

                // The form's EmailSubject is used as the subject.
                string subject = leadForm.EmailSubject;
                this.SendMail(fromAddress, toAddress, subject, htmlContent, true, true, null);
            }
        }

        /// <summary>
        /// Gets the lead confirmation email template.
        /// </summary>
        /// <param name="leads">The leads.</param>
        /// <param name="leadForm">The lead form.</param>
        /// <param name="site">The site.</param>
        /// <param name="siteUrl">The site URL.</param>
        /// <returns>Lead confirmation template</returns>
        public string GetStandardLeadConfirmationTemplate(LeadCollection leads, LeadForm leadForm, Site site, string siteUrl)
        {
            // Builds the fixed-layout lead confirmation HTML, listing one row per lead with its
            // vendor and product names.
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            StringBuilder htmlTemplate = new StringBuilder();

            htmlTemplate.Append("<html>");
            htmlTemplate.Append("<body vlink=\"#2782D1\" alink=\"#2782D1\" style=\"font-family:Arial, Helvetica, sans-serif; font-size:14px; color: #333333; background-color:#ffffff;\">");
            htmlTemplate.Append("<div align=\"center\">");
            htmlTemplate.Append("<table width=\"600\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
            htmlTemplate.Append("<tr>");
            htmlTemplate.Append("<td style=\"border:1px solid #cccccc;\">");
            htmlTemplate.Append("<table width=\"600\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
            htmlTemplate.Append("<tr>");
            htmlTemplate.Append("<td width=\"20\">");
            htmlTemplate.Append("&nbsp;");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("<td align=\"left\" width=\"560\" height=\"150\" style=\"color:#503f34; border-bottom: 1px solid #cccccc;\">");
            // The logo and its title use the raw site name; the image address comes from
            // GetEmailLogoUrl.
            htmlTemplate.Append("<a href=\"" + siteUrl + "\" target=\"_blank\" title=\"Return to " + site.Name + "\"><img src=\"" + this.GetEmailLogoUrl(site, siteUrl) + "\" width=\"252\" height=\"98\" alt=\"" + site.Name + "\" border=\"0\" /></a>");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("<td width=\"20\">");
            htmlTemplate.Append("&nbsp;");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("</tr>");
            htmlTemplate.Append("<tr>");
            htmlTemplate.Append("<td>");
            htmlTemplate.Append("&nbsp;");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("<td align=\"left\" style=\"font-family:Arial, Helvetica, sans-serif; font-size: 14px; line-height:18px; color:#333333; padding-top: 25px;\">");
            htmlTemplate.Append("<div style=\"margin-bottom: 32px; font-family:Arial, Helvetica, sans-serif; font-size:20px; color:#333333;\">");
            // The form's EmailSubject also serves as the bold heading inside the body, and the
            // form's EmailBody follows as raw HTML.
            htmlTemplate.Append("<strong>" + leadForm.EmailSubject + "</strong>");
            htmlTemplate.Append("</div>");
            htmlTemplate.Append(leadForm.EmailBody);
            htmlTemplate.Append("<br/>");
            htmlTemplate.Append("<br/>");
            htmlTemplate.Append("<table width=\"560px\" border=\"0\" cellpadding=\"10\" cellspacing=\"0\" style=\"font-family:Arial, Helvetica, sans-serif; font-size: 14px; line-height:24px; color:#333333; border:solid 2px #fff; background:#f3f3f3\">");
            // Each lead costs two lookups, one for the vendor and one for the product, so a mail
            // with n leads makes 2n service calls.
            foreach (Lead lead in leads)
            {
                htmlTemplate.Append("<tr valign=\"top\">");
                htmlTemplate.Append("<td width=\"160\" style=\"border-right:solid 3px #fff; border-bottom:solid 3px #fff\">");
                Vendor vendor = productService.GetVendor(lead.VendorId);
                // A vendor that cannot be found leaves its cell empty instead of stopping the
                // mail.
                if (vendor != null)
                {
                    htmlTemplate.Append("<strong>" + vendor.Name + "</strong>");
                }

                htmlTemplate.Append("</td>");

                htmlTemplate.Append("<td width=\"380\" style=\"border-bottom:solid 3px #fff\">");
                // The lead's ContentId is used as the product id; a product that is not found
                // leaves the name cell empty.
                Product product = productService.GetProduct(lead.ContentId);
                if (product != null)
                {
                    htmlTemplate.Append(product.Name);
                }

                htmlTemplate.Append("</td>");

                htmlTemplate.Append("</tr>");
            }

            htmlTemplate.Append("</table>");
            htmlTemplate.Append("<br/>");
            htmlTemplate.Append("<br/>");
            htmlTemplate.Append("<br/>");
            htmlTemplate.Append("Regards,");
            htmlTemplate.Append("<br/>");
            htmlTemplate.Append("<br/>");
            htmlTemplate.Append("<strong>The " + site.Name + " Team</strong>");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("<td>");
            htmlTemplate.Append("&nbsp;");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("</tr>");
            htmlTemplate.Append("<tr>");
            htmlTemplate.Append("<td width=\"20\" height=\"100\">");
            htmlTemplate.Append("&nbsp;");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("<td width=\"560\" height=\"100\">");
            htmlTemplate.Append("&nbsp;");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("<td width=\"20\" height=\"100\">");
            htmlTemplate.Append("&nbsp;");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("</tr>");
            htmlTemplate.Append("</table>");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("</tr>");

            htmlTemplate.Append("</table>");
            htmlTemplate.Append("<table width=\"590\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
            htmlTemplate.Append("<tr>");
            htmlTemplate.Append("<td width=\"300\" height=\"30\" align=\"left\" style=\"font-family: Arial, Helvetica, sans-serif; color:#666666; text-align:left; font-size:11px;\">");
            htmlTemplate.Append(this.GetCopyrightMessage(site));
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("<td width=\"290\" height=\"30\" align=\"right\" style=\"font-family: Arial, Helvetica, sans-serif; color:#666666; text-align:right; font-size:11px;\">");
            htmlTemplate.Append("<a href=\"" + siteUrl + "\" target=\"_blank\" style=\"text-decoration: underline; color:#2782D1\" title=\"" + site.Name.ToLowerInvariant() + ".com\">" + site.Name.ToLowerInvariant() + ".com</a>");
            htmlTemplate.Append("</td>");
            htmlTemplate.Append("</tr>");
            htmlTemplate.Append("</table>");
            htmlTemplate.Append("</div>");
            htmlTemplate.Append("</body>");
            htmlTemplate.Append("</html>");

            return htmlTemplate.ToString();
        }

        /// <summary>
        /// The Main method to perform mail sending .This will also determine email as synchronously or asynchronously.
        /// </summary>
        /// <param name="fromAddress">FromAddress</param>
        /// <param name="toAddress">ToAddress</param>
        /// <param name="subject">Subject</param>
        /// <param name="body">Body</param>
        /// <param name="isBodyHtml">Determine the body html content or not</param>
        /// <param name="isAsynchronously">specifies weater to send queue the email for asynchronously or not.</param>
        /// <param name="copyAddresses">CC Address</param>
        public void SendMail(MailAddress fromAddress, MailAddress toAddress, string subject, string body, bool isBodyHtml, bool isAsynchronously, string copyAddresses = null)
        {
            // Single-recipient overload: the CC list comes from a comma-separated string rather
            // than an address collection, and there are no attachments.
            string exc = string.Empty;

            MailMessage mail = new MailMessage();
            mail.From = fromAddress;
            mail.To.Add(toAddress);

            mail.Subject = subject;
            mail.IsBodyHtml = isBodyHtml;
            mail.Body = body;

            if (!string.IsNullOrEmpty(copyAddresses))
            {
                // Splits the CC string on commas and adds each piece as given, so the pieces must
                // be parseable addresses.
                string[] emailCc = copyAddresses.Split(EmailService.CommaSeperater);
                foreach (string mailCC in emailCc)
                {   
                    mail.CC.Add(mailCC);
                }
            }

            // If Asynchronously execution is required, re direct back to self with new thread
            if (isAsynchronously)
            {
                // Kicks of new thread and send mail
                ParameterizedThreadStart starter = new ParameterizedThreadStart(this.SendMailAsynchronously);
                // As in the other overload, the background thread takes ownership of the message
                // and disposes it after sending.
                Thread thread = new Thread(starter);
                thread.IsBackground = true;
                thread.Start(mail);

                return;
            }

            // Synchronous path: the four caught exception types are logged with the subject and
            // swallowed.
            try
            {
                EmailClientFactory.GetEmailClient().SendMail(mail);
            }
            catch (SmtpException ex)
            {
                exc = "Sending mail failed subject:" + subject + "due to SMTP server error.";
                Log.Error(ex, exc);
            }
            catch (Amazon.SimpleEmail.AmazonSimpleEmailServiceException ex)
            {
                exc = "Sending mail failed subject:" + mail.Subject + "due to aws SES error.";
                Log.Error(ex, exc);
            }
            catch (InvalidOperationException ex)
            {
                exc = "Sending mail failed subject:" + subject + "due to invalid operation.";
                Log.Error(ex, exc);
            }
            catch (ArgumentNullException ex)
            {
                exc = "Sending mail failed subject:" + subject + "due to null arguments.";
                Log.Error(ex, exc);
            }
            finally
            {
                // The message is disposed after the send attempt on every path through the try
                // block.
                mail.Dispose();
            }
        }

        /// <summary>
        /// To email to mail agents for task status
        /// </summary>
        /// <param name="fromEmail">from email address</param>
        /// <param name="recipients">recipients</param>
        /// <param name="status">status of the email</param>
        /// <param name="internalException">Exception</param>
        public void BuildEmailForTaskStatus(string fromEmail, string recipients, string status, string internalException)
        {
            // Each comma-separated recipient becomes its own address; a piece that is not a valid
            // address makes the MailAddress constructor throw before anything is sent.
            string[] emails = recipients.Split(EmailService.CommaSeperater);
            MailAddressCollection toAddress = new MailAddressCollection();
            foreach (string email in emails)
            {
                MailAddress toEmailAddress = new MailAddress(email);
                toAddress.Add(toEmailAddress);
            }

            // The status must contain a parenthesised id. For example, "Import (42) finished"
            // splits into "Import " and "42) finished", and the second part splits into "42" and "
            // finished". A status without "(" or ")" makes the array indexing throw.
            string[] filteredStatus = status.Split(new char[] { '(' });
            string[] filteredsubStatus = filteredStatus[1].Split(new char[] { ')' });
            StringBuilder messageBody = new StringBuilder();
            // With the example above, this line reads "Import  with id 42  finished".
            messageBody.Append(filteredStatus[0] + " with id " + filteredsubStatus[0] + " " + filteredsubStatus[1]);
            messageBody.Append("<br />");
            // Adds the local time and the host name of the machine that built the mail, so the
            // sending server can be identified.
            messageBody.Append("Time: " + DateTime.Now.ToString());
            messageBody.Append("(Server : ");
            messageBody.Append(Dns.GetHostName());
            messageBody.Append(")");
            messageBody.Append("<br />");
            messageBody.Append("<br />");
            messageBody.Append("Message:");
            messageBody.Append("<br />");
            // The exception text is appended as is into the HTML body.
            messageBody.Append(internalException);
            messageBody.Append("<br />");

            // The full status string, parentheses included, is used unchanged as the subject.
            this.SendMail(new MailAddress(fromEmail), toAddress, status, messageBody.ToString(), true, true, null);
        }

        /// <summary>
        /// Method to validate email format
        /// </summary>
        /// <param name="emailAddresses">String Email</param>
        /// <returns>To check whether the passed email addresses are valid or not.</returns>
        public bool ValidateEmails(string emailAddresses)
        {
            // Returns true for null or empty input, and otherwise only when every comma-separated
            // entry matches the pattern.
            bool valid = true;

            const string PatternEmail = @"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$";
            Regex regexHttpOnly = new Regex(PatternEmail, RegexOptions.IgnoreCase);

            if (!string.IsNullOrEmpty(emailAddresses))
            {
                // Entries are matched exactly as split, with no trimming, so a space after a comma
                // makes the next entry fail.
                string[] emailList = emailAddresses.Split(EmailService.CommaSeperater);
                foreach (string email in emailList)
                {
                    if (!regexHttpOnly.IsMatch(email))
                    {
                        valid = false;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// This method is used to process the public user details excel report email body
        /// </summary>
        /// <param name="excelFileDetails">The PublicUserDetailExcelFile entity</param>
        /// <param name="recipients">The email recipients</param>
        /// <param name="fromEmail">The from email id</param>
        /// <param name="emailSubject">The email subject information</param>
        public void EmailPublicUserDetailExcel(PublicUserDetailExcelSummaryCollection excelFileDetails, string recipients, string fromEmail, string emailSubject)
        {
            // Recipients are split on commas; each piece must parse as an address.
            string[] emails = recipients.Split(EmailService.CommaSeperater);
            StringCollection mailAttachmentPaths = new StringCollection();
            
            // Only summaries that have a file path contribute an attachment, but every summary
            // still gets a row in the body table.
            foreach (PublicUserDetailExcelSummary excelSummary in excelFileDetails)
            {
                if (!string.IsNullOrEmpty(excelSummary.FilePath))
                {
                    mailAttachmentPaths.Add(excelSummary.FilePath);
                }
            }

            MailAddressCollection toAddress = new MailAddressCollection();
            foreach (string email in emails)
            {
                MailAddress toEmailAddress = new MailAddress(email);
                toAddress.Add(toEmailAddress);
            }

            // The body is a short intro line and a heading, followed by the summary table from
            // GetPublicUserDetailEmailBodySummary.
            string messageBody = "Detailed list of newly registered public users are attached.<br />" +
                                 "<H4 style=\"font-family:arial; font-size:16px; font-weight:bold; margin:0px;\">" +
                                 "Summary</H4><br />" +
                                 EmailService.GetPublicUserDetailEmailBodySummary(excelFileDetails);

            // Sent in the background with the collected paths as attachments; the files are opened
            // when the message is built, before the thread starts.
            this.SendMail(new MailAddress(fromEmail), toAddress, emailSubject, messageBody.ToString(), true, true, mailAttachmentPaths);
        }

        /// <summary>
        /// This method is used to process the Product excel report email and to send it to the user
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="destinationPath">Public user detail excel destination path</param>
        /// <param name="contentInfo">This could be category or vendor</param>
        /// <param name="isRecipient">This states weather the currnet user is requestee or recipient</param>
        public void SendProductTemplateExcelDownloadPathToUser(User user, string destinationPath, string contentInfo, bool isRecipient = false)
        {   
            // Only the first email in the user's contact information is used.
            ContactInformation contactData = ServiceFactory.CreateService<ContactService>().GetContactInformation(ContactEntityType.User, user.Id);
            string userEmail = string.Empty;
            // With no email on file the address stays empty, and the MailAddress constructor below
            // rejects an empty string with an exception, so no mail is sent.
            if (contactData.Emails.Count > 0)
            {
                userEmail = contactData.Emails[0].Email.EmailAddress;
            }

            StringBuilder messageBody = new StringBuilder();
            messageBody.Append("Hi " + user.FirstName + ",");
            messageBody.Append("<br />");
            messageBody.Append("<br />");
            string bodyContent = string.Empty;
            // The wording depends on isRecipient: requesters are told about the product excel file
            // for contentInfo, recipients get a shorter line naming contentInfo directly.
            if (!isRecipient)
            {   
                bodyContent = "You can download requested product excel file for " + contentInfo + "from <br/>" + destinationPath;
            }
            else
            {   
                bodyContent = "You can download requested " + contentInfo + "from <br/>" + destinationPath;
            }

            messageBody.Append(bodyContent);
            messageBody.Append("<br />");
            messageBody.Append("<br />");
            messageBody.Append("Thank you");
            // Uses a fixed platform sender rather than a site-derived address.
            MailAddress fromEmailAddress = new MailAddress("admin@platform.example");
            MailAddress toEmailAddress = new MailAddress(userEmail);
            string subject = "Requested product template excel file for " + contentInfo + "is ready for download.";

            // Uses the single-recipient overload with no CC, sent in the background.
            this.SendMail(fromEmailAddress, toEmailAddress, subject, messageBody.ToString(), true, true);
        }

        /// <summary>
        /// This method is used to process the Error message body in case of failure.
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="errorMessage">The error message</param>
        /// <param name="contentInfo">This could be category or vendor</param>
        public void SendErrorMessageToUser(User user, string errorMessage, string contentInfo)
        {
            // Looks up the first email on the user's contact record, as in the download notice
            // above.
            ContactInformation contactData = ServiceFactory.CreateService<ContactService>().GetContactInformation(ContactEntityType.User, user.Id);
            string userEmail = string.Empty;
            if (contactData.Emails.Count > 0)
            {
                userEmail = contactData.Emails[0].Email.EmailAddress;
            }

            StringBuilder messageBody = new StringBuilder();
            messageBody.Append("Hi " + user.FirstName + ",");
            messageBody.Append("<br />");
            messageBody.Append("<br />");
            // The error message is inserted as is into the HTML body after the request
            // description.
            string bodyContent = "Your download requested for " + contentInfo + "was not successfull." + "<br/>" + "Error message : " + errorMessage;
            messageBody.Append(bodyContent);
            messageBody.Append("<br />");
            messageBody.Append("<br />");
            messageBody.Append("Thank you");
            // Uses the same fixed platform sender as the download notice.
            MailAddress fromEmailAddress = new MailAddress("admin@platform.example");
            MailAddress toEmailAddress = new MailAddress(userEmail);
            string subject = "Requested product template excel for " + contentInfo + "creation failed.";

            this.SendMail(fromEmailAddress, toEmailAddress, subject, messageBody.ToString(), true, true);
        }

        /// <summary>
        /// Send email to author accordingly the email type
        /// </summary>
        /// <param name="articleId">ArticleId</param>
        /// <param name="emailType">emailType</param>
        public void SendEmailToReviewAuthor(int articleId, ReviewEmailType emailType)
        {   
            // Resolves the article, its first author, its site and the matching review type, then
            // renders and sends either the confirmation or the published mail.
            ArticleService articalService = ServiceFactory.CreateService<ArticleService>();
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            string defaultUploadEmailTemplate = ScriptingContent.GetDefaultReviewConfirmationEmailTemplate();
            string defaultPublishEmailTemplate = ScriptingContent.GetDefaultReviewPublishedEmailTemplate();
            string content = string.Empty;
            string emailContent = string.Empty;

            Article articleData = articalService.GetArticle(articleId);
            // First() throws when the article has no authors, so at least one author must exist.
            Author authorData = articalService.GetAuthorsByArticle(articleData.Id).First();
            Site siteData = siteService.GetSite(articleData.SiteId);
            ArticleType articleType = articalService.GetArticleType(articleData.TypeId);
            // Reads ArticleTemplateId.Value, so the article must have a template id set.
            ArticleTypeTemplate articlechemaTemplate = articalService.GetArticleTypeTemplate(articleData.TypeId, articleData.ArticleTemplateId.Value);
            // The review type is the one for this site and article type whose
            // ArticleTypeTemplateId matches the article's template.
            ReviewType reviewTypeData = articalService.GetReviewTypeBySiteIdArticleType(siteData.Id, articleType).Where(rt => rt.ArticleTypeTemplateId == articlechemaTemplate.Id).FirstOrDefault();

            string userReviewSubmissionConfirmationType = string.Empty;

            // The label chosen here ends the subject, for example "<Site> Product Review
            // Confirmation".
            if (emailType == ReviewEmailType.ConfirmationEmail)
            {
                userReviewSubmissionConfirmationType = "Confirmation";
            }
            else if (emailType == ReviewEmailType.PublishedEmail)
            {
                userReviewSubmissionConfirmationType = "Published";
            }

            string subject = string.Format(CultureInfo.InvariantCulture, "{0} Product Review {1}", this.GetPascalCaseText(siteData.Name), userReviewSubmissionConfirmationType);

            MailAddress fromAddress = new MailAddress(this.GetFromEmailAddress(articleData.SiteId), this.GetPascalCaseText(siteData.Name));
            MailAddress toAddress = new MailAddress(authorData.Email);
            // Fills the template for the requested mail type from the defaults when it is empty;
            // this changes the review type object in memory before rendering.
            if (emailType == ReviewEmailType.ConfirmationEmail && string.IsNullOrEmpty(reviewTypeData.ConfirmationEmailTemplate))
            {
                reviewTypeData.ConfirmationEmailTemplate = defaultUploadEmailTemplate;
            }
            else if (emailType == ReviewEmailType.PublishedEmail && string.IsNullOrEmpty(reviewTypeData.PublishedEmailTemplate))
            {
                reviewTypeData.PublishedEmailTemplate = defaultPublishEmailTemplate;
            }

            // The template is rendered twice: the false flag produces the author's copy, the true
            // flag the copy sent to tracking addresses.
            content = articalService.ProcessReviewTypeHtmlTemplate(reviewTypeData, articleData, emailType, false);
            emailContent = articalService.ProcessReviewTypeHtmlTemplate(reviewTypeData, articleData, emailType, true);

            // When rendering gives an empty result, the default template is forced in and
            // rendering repeats; for published mails only the author copy is redone, because
            // tracking addresses receive the author copy as CC.
            if (string.IsNullOrEmpty(content) && emailType == ReviewEmailType.ConfirmationEmail)
            {
                reviewTypeData.ConfirmationEmailTemplate = defaultUploadEmailTemplate;
                content = articalService.ProcessReviewTypeHtmlTemplate(reviewTypeData, articleData, emailType, false);
                emailContent = articalService.ProcessReviewTypeHtmlTemplate(reviewTypeData, articleData, emailType, true);
            }
            else if (string.IsNullOrEmpty(content) && emailType == ReviewEmailType.PublishedEmail)
            {
                reviewTypeData.PublishedEmailTemplate = defaultPublishEmailTemplate;
                content = articalService.ProcessReviewTypeHtmlTemplate(reviewTypeData, articleData, emailType, false);
            }

            // Confirmation mails go to the author, then as one separate mail per comma-separated
            // tracking address with the tracking copy of the content.
            if (emailType == ReviewEmailType.ConfirmationEmail)
            {
                this.SendMail(fromAddress, toAddress, subject, content, true, true);
                if (!string.IsNullOrEmpty(reviewTypeData.ReviewTrackingEmails))
                {
                    foreach (string email in reviewTypeData.ReviewTrackingEmails.Split(EmailService.CommaSeperater))
                    {   
                        MailAddress emailAddress = new MailAddress(email);
                        this.SendMail(fromAddress, emailAddress, subject, emailContent, true, true);
                    }
                }
            }
            else
            {
                // Published mails go out as one message to the author, with the tracking addresses
                // passed as the CC string.
                this.SendMail(fromAddress, toAddress, subject, content, true, true, reviewTypeData.ReviewTrackingEmails);
            }
        }

        /// <summary>
        /// Send mail to friend
        /// </summary>
        /// <param name="fromEmail">fromEmail</param>
        /// <param name="toEmails">toEmails</param>
        /// <param name="emailText">emailText</param>
        /// <param name="name">name</param>
        /// <param name="contentType">contentType</param>
        /// <param name="contentId">contentId</param>
        /// <param name="siteId">siteId</param>
        /// <param name="emailToFriendMessage">emailToFriendMessage</param>
        /// <param name="url">url</param>
        public void SendEmailToFriend(string fromEmail, string toEmails, string emailText, string name, ContentType contentType, string contentId, string siteId, string emailToFriendMessage, string url)
        {
            // A separate EmailService from the factory supplies the sender address and does the
            // final send.
            ContentService contentService = ServiceFactory.CreateService<ContentService>();
            EmailService emailService = ServiceFactory.CreateService<EmailService>();
            // siteId and contentId arrive as strings and are parsed with the invariant culture;
            // non-numeric text throws a FormatException.
            Site site = ServiceFactory.CreateService<SiteService>().GetSite(int.Parse(siteId, CultureInfo.InvariantCulture));

            StringBuilder messagePara = new StringBuilder();
            // The message is used as a format string, with {0} the HTML-encoded sender name, {1}
            // the encoded sender email, {2} the content type name and {3} the site name.
            string[] formats = new string[] { HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(fromEmail), EnumHelper.GetContentTypeName(contentType), site.Name };
            messagePara.AppendFormat(CultureInfo.InvariantCulture, emailToFriendMessage, formats);

            string title = contentService.GetContentName(contentType, int.Parse(contentId, CultureInfo.InvariantCulture));

            MailAddress fromAddress = new MailAddress(emailService.GetProductFromEmailAddress(site), emailService.GetPascalCaseText(site.Name));
            MailAddressCollection toAddress = new MailAddressCollection();
            // Every comma-separated friend address becomes a recipient; each piece must parse as
            // an address.
            foreach (string emailAdd in toEmails.Split(EmailService.CommaSeperater))
            {   
                MailAddress toMailAddress = new MailAddress(emailAdd);
                toAddress.Add(toMailAddress);
            }

            string subject = "Forwarded " + EnumHelper.GetContentTypeName(contentType) + " from " + site.Name;
            
            using (StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture))
            {
                HtmlTextWriter writer = new HtmlTextWriter(stringWriter);

                // Prepare email body here
                writer.Write(messagePara.ToString());
                writer.RenderBeginTag(HtmlTextWriterTag.Br);
                writer.RenderEndTag();

                // The free text from the sender is HTML-encoded, and null is treated as empty.
                writer.WriteEncodedText(emailText ?? string.Empty);
                writer.RenderBeginTag(HtmlTextWriterTag.Br);
                writer.RenderEndTag();

                Uri linkUri;
                // Needs a current HttpContext: the URL is decoded, then resolved against the
                // current request's URL, so relative paths become absolute.
                string link = HttpContext.Current.Server.UrlDecode(url);
                // When the link cannot be resolved or does not point to this site, the method
                // returns without sending anything.
                if (!Uri.TryCreate(HttpContext.Current.Request.Url, link, out linkUri) || !this.IsSiteLink(site, linkUri))
                {
                    return;
                }

                // The link's href is the resolved absolute URI, and its text is the content name
                // looked up earlier.
                writer.AddAttribute(HtmlTextWriterAttribute.Href, linkUri.AbsoluteUri);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(title);
                writer.RenderEndTag();
                writer.RenderBeginTag(HtmlTextWriterTag.Br);
                writer.RenderEndTag();
                
                // The body is read from the StringWriter before the using block disposes it.
                emailService.SendMail(fromAddress, toAddress, subject, stringWriter.ToString(), true, true, null);
            }
        }

        /// <summary>
        /// Send search option report to provided recipient
        /// </summary>
        /// <param name="searchGroup">searchgroup</param>
        /// <param name="user">user</param>
        /// <param name="filePath">filePath</param>
        public void EmailSearchOptionsReport(SearchGroup searchGroup, User user, string filePath)
        {
            // Sends the search options report file to the requesting user at the first email on
            // their contact record.
            ContactInformation contact = ServiceFactory.CreateService<ContactService>()
                .GetContactInformation(ContactEntityType.User, user.Id);

            StringBuilder content = new StringBuilder();
            // The greeting uses the user's first and last names.
            content.Append(string.Format("Hi {0} {1}", user.FirstName, user.LastName));
            content.Append("<br />");
            content.Append("<br />");
            // The group's name and id both appear in the body, for example "Main (7)".
            content.Append(string.Format("Please find the attached search options report you requested for search group {0} ({1})", searchGroup.Name, searchGroup.Id));
            content.Append("<br />");
            content.Append("<br />");
            content.Append("Thank you");

            // Uses the fixed platform sender, one recipient and the report file as the only
            // attachment, sent in the background.
            this.SendMail(new MailAddress("admin@platform.example"),
                new MailAddressCollection { new MailAddress(contact.Emails[0].Email.EmailAddress) },
                string.Format("Search Options Report for {0}", searchGroup.Name),
                content.ToString(),
                true,
                true,
                new StringCollection { filePath });
        }
        #endregion

        #region Other Methods

        /// <summary>
        /// Checks that a link is a web link to the current host or one of the site's aliases
        /// </summary>
        /// <param name="site">Site</param>
        /// <param name="link">Link</param>
        /// <returns>True if the link belongs to the site</returns>
        internal bool IsSiteLink(Site site, Uri link)
        {
            // Only http and https links can qualify; any other scheme is rejected before host
            // checks.
            if (link.Scheme != Uri.UriSchemeHttp && link.Scheme != Uri.UriSchemeHttps)
            {
                return false;
            }

            // A link to the host of the current request is accepted at once, compared without
            // regard to case.
            if (string.Equals(link.Host, HttpContext.Current.Request.Url.Host, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            HttpAliasCollection aliases = ServiceFactory.CreateService<SiteService>().GetHttpAliasCollectionBySiteId(site.Id);
            // Otherwise the link must match one of the site's aliases, compared case-insensitively
            // against either the bare host or the authority, so an alias stored with a port
            // matches a link that uses that port.
            return aliases.Cast<HttpAlias>().Any(a => string.Equals(a.HttpAliasName, link.Host, StringComparison.OrdinalIgnoreCase) || string.Equals(a.HttpAliasName, link.Authority, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Remove special characters in site name
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <returns>Valid from address</returns>
        private string RemoveSpecialCharacters(string siteName)
        {
            // Strips the characters in this class, lower-cases the rest and removes spaces, so
            // "Garden*Tools Hub" becomes "gardentoolshub" for use as a mail domain label.
            Regex rgx = new Regex("[*@Â®™©]");
            return rgx.Replace(siteName, string.Empty).ToLowerInvariant().Replace(" ", string.Empty);
        }

        #endregion
    }
}

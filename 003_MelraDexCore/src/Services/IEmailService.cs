using System;
using System.Linq;
using System.Net.Mail;
using System.Collections.Specialized;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// The IEmailService interface.
    /// </summary>
    public interface IEmailService
    {
        #region Public Methods

        #region EmailPassword Method
        /// <summary>
        /// The EmailPassword method mails password information to the specified user.
        /// </summary>
        /// <param name="user">The unique user associated with userId(Visitor or public user id). MembershipUser</param>
        /// <param name="password">password of the user</param>
        void EmailPassword(string password, PublicUserLogin user);
        #endregion

        #region EmailRegisteredUser Method

        /// <summary>
        /// Retrieves the message  that is to be emailed to a User upon successful registration with the specified site.
        /// </summary>
        void EmailRegisteredUser(PublicUserLogin user, string editUserProfileUrl, string password);

        #endregion

        #region EmailResetPassword Method
        /// <summary>
        /// The EmailResetPassword method mails the user with reset password information to the specified user.
        /// </summary>
        /// <param name="user">An User entity.</param>
        void EmailResetPassword(PublicUserLogin user, string siteUrl, string passwordResetUrl);

        #endregion

        #region GetArticleFromEmailAddress Method
        /// <summary>
        /// Gets the article corresponding to the FromEmailAddress site page property.
        /// </summary>
        /// <param name="site">The Site</param>
        /// <returns>The article corresponding to the FromEmailAddress site page property.</returns>
        string GetArticleFromEmailAddress(Site site);
        #endregion

        #region GetEmailLogoUrl
        /// <summary>
        /// The GetEmailLogoUrl loads the email templates from the MailTemplate file and replaces all keywords with acutal values.
        /// </summary>
        /// <param name="site">Site to be retreived</param>
        /// <param name="siteUrl">siteUrl to be retrieved</param>
        /// <returns>Logo url</returns>
        string GetEmailLogoUrl(Site site, string siteUrl); 
        #endregion

        #region GetFromEmailAddress Method
        /// <summary>
        /// Gets the FromEmailAddress.
        /// </summary>
        /// <param name="site">The Site</param>
        /// <returns>The from email address of the specified site</returns>
        string GetFromEmailAddress(Site site);
        #endregion

        #region GetPascalCaseText Method
        /// <summary>
        /// Gets the Pascal case form of the specified text.
        /// </summary>
        /// <param name="text">The text</param>
        /// <returns>The text in Pascal case</returns>
        string GetPascalCaseText(string text);
        #endregion

        #region GetSmtpClient Method
        /// <summary>
        /// This method created an SmtpClient based on the configuration.
        /// </summary>
        /// <returns>SmtpClient</returns>
        SmtpClient GetSmtpClient();
        #endregion

        #region SendLeadConfirmationEmail Method

        /// <summary>
        /// This methods sends email confirmation to user after post lead successfully
        /// </summary>
        /// <param name="leadForm"></param>
        /// <param name="leads"></param>
        void SendLeadConfirmationEmail(LeadCollection leads, PublicUser user, LeadForm leadForm, String siteUrl);
        #endregion

        #region SendMail Method

        /// <summary>
        /// The SendMail method sends a mail.
        /// </summary>
        /// <param name="fromAddress">Source Email Address</param>
        /// <param name="toAddress">Destination Email Address</param>
        /// <param name="subject">Email subject</param>
        /// <param name="body">Email body to be sent.</param>
        /// <param name="isAsynchronously">Since opengov library exceptions are not catched by default,
        /// this flag allows for async sending of email to log the exceptions from a global module.</param>
        /// <param name="attachmentPaths">The collection of attachment file paths.</param>
        void SendMail(MailAddress fromAddress, MailAddressCollection toAddress, string subject, string body, bool isBodyHtml, bool isAsynchronously, StringCollection attachmentPaths);

        /// <summary>
        /// The SendMailAsynchronously method sends a mail. This method uses asynch.
        /// </summary>
        /// <param name="data">The data to send to the asynchoronous processing method.</param>
        void SendMailAsynchronously(object data);

        #endregion

        #region BuildEmailForTaskStatus
        /// <summary>
        /// Recipients are passed as one string, so the caller formats the list. The exception text
        /// goes into the message body.
        /// </summary>
        void BuildEmailForTaskStatus(string fromEmail, string recipients, string status, string internalException);
        #endregion

        #region Validator Method
        /// <summary>
        /// Validates a string of one or more addresses, returning a single bool for the whole
        /// string.
        /// </summary>
        bool ValidateEmails(string emailAddresses);
        #endregion

        #region Excel
        /// <summary>
        /// Sends the summarized public-user details as Excel output. The recipients argument is one
        /// string.
        /// </summary>
        void EmailPublicUserDetailExcel(PublicUserDetailExcelSummaryCollection excelFileDetails, string recipients, string fromEmail, string emailSubject);
        #endregion

        #region SendProductTemplateExcelDownloadPathToUser
        /// <summary>
        /// This method sends the Product Template Excel Download Path To User 
        /// </summary>
        /// <param name="user">user</param>
        /// <param name="destinationPath">Excel File Path</param>
        /// <param name="contentInfo">Content Info</param>
        void SendProductTemplateExcelDownloadPathToUser(User user, string destinationPath, string contentInfo, bool recipients = false);
        #endregion

        #region SendErrorMessageToUser
        /// <summary>
        /// Sends the given error text to the user, together with the same contentInfo string used
        /// by the template download email.
        /// </summary>
        void SendErrorMessageToUser(User user, string errorMessage, string contentInfo);
        #endregion

        #endregion

    }
}

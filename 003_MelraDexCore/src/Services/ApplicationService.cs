using System.Transactions;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Service for application settings, metadata, application messages and per-user messages, and
    /// for copying the application lead form to a site.
    /// </summary>
    public class ApplicationService : ServiceBase, IApplicationService
    {

        /// <summary>
        /// Import the application lead form to the local site
        /// </summary>
        /// <param name="leadTypeId">LeadType Id</param>
        /// <param name="contentType">ContentType</param>
        /// <param name="contentId">ContentId</param>
        /// <param name="siteId">SiteId</param>
        /// <param name="postAuthentication">PostAuthentication flag</param>
        public void ImportLeadFormFromApplicationLevel(int leadTypeId, ContentType contentType, int contentId, int siteId, bool postAuthentication)
        {
            // Made before the scope opens, but its reads and the save run inside the scope.
            var leadService = ServiceFactory.CreateService<LeadService>();

            // Read, copy and save run as one transaction; if anything throws before Complete, the
            // save is rolled back.
            using (var scope = new TransactionScope())
            {
                var siteLeadForm = leadService.GetLeadForm(leadTypeId, contentType, contentId, postAuthentication);
                // Used without a null check, so an application lead form must exist for this
                // postAuthentication value or the copy throws.
                var applicationLeadForm = leadService.GetApplicationLeadForm(postAuthentication);

                // No form yet for this lead type, content and login state, so a new enabled form
                // is built from the application template.
                if (siteLeadForm == null)
                {
                    // Create taxonomy lead form hooked to the correct content
                    siteLeadForm = new LeadForm {
                        Definition = applicationLeadForm.Definition,
                        EmailBody = applicationLeadForm.EmailBody,
                        EmailSubject = applicationLeadForm.EmailSubject,
                        ThankMsg = applicationLeadForm.ThankMsg,
                        ContentId = contentId,
                        ContentTypeId = (int)contentType,
                        Enabled = true,
                        ActionId = leadTypeId,
                        SiteId = siteId,
                        IsForLoggedInUser = postAuthentication,
                    };
                }
                else
                {
                    // Update taxonomy lead form with new content
                    siteLeadForm.Definition = applicationLeadForm.Definition;
                    // An existing form only takes the template's text fields; ContentId, SiteId,
                    // Enabled and ActionId are left as they were.
                    siteLeadForm.EmailBody = applicationLeadForm.EmailBody;
                    siteLeadForm.EmailSubject = applicationLeadForm.EmailSubject;
                    siteLeadForm.ThankMsg = applicationLeadForm.ThankMsg;
                }
                // One save covers both paths: inserting the new form or updating the existing one.
                leadService.SaveLeadForm(siteLeadForm);

                // Without this call the transaction rolls back when the scope is disposed.
                scope.Complete();
            }

        }

        /// <summary>
        /// Gets the Application Setting entity for the given setting name.
        /// </summary>
        /// <param name="settingName">Setting Name</param>
        /// <returns>Application setting entity</returns>
        public ApplicationSetting GetApplicationSetting(string settingName)
        {
            return DaoFactory.CreateDao<IApplicationSettingDao>().GetApplicationSetting(settingName);
        }

        /// <summary>
        /// Saves the application setting entity
        /// </summary>
        /// <param name="applicationSetting">Application setting entity</param>
        public void SaveApplicationSetting(ApplicationSetting applicationSetting)
        {
            DaoFactory.CreateDao<IApplicationSettingDao>().Save(applicationSetting);
        }

        /// <summary>
        /// Gets all the Application setting.
        /// </summary>
        /// <returns>Collection of application settings</returns>
        public ApplicationSettingCollection GetApplicationSettings()
        {
            return DaoFactory.CreateDao<IApplicationSettingDao>().GetApplicationSettings();
        }

        /// <summary>
        ///  Fetches the Metadata entity for the given name.
        /// </summary>
        /// <param name="name">Metadata name</param>
        public Metadata GetMetadata(string name)
        {
            return DaoFactory.CreateDao<IMetadataDao>().GetMetadata(name);
        }

        /// <summary>
        /// Gets the cache random key
        /// </summary>
        /// <returns>Application cache random key</returns>
        public string GetCacheRandomKey()
        {
            // Fallback returned when no ApplicationCacheRandomKey setting exists.
            var applicationCacheRandomKey = "20100101120000";

            // The setting is read from the data layer on every call; nothing is cached here.
            ApplicationSetting randomKeySetting = GetApplicationSetting("ApplicationCacheRandomKey");
            if (randomKeySetting != null)
            {
                // The stored value is returned as it is, so a setting with a null or empty value
                // replaces the fallback.
                applicationCacheRandomKey = randomKeySetting.Value;
            }
            return applicationCacheRandomKey;
        }

        /// <summary>
        /// Gets all the Application Messages
        /// </summary>
        public ApplicationMessageCollection GetAllApplicationMessages()
        {
            // Both filters are passed as null to ask for every message.
            return DaoFactory.CreateDao<IApplicationMessageDao>().GetApplicationMessages(null, null);
        }

        /// <summary>
        /// Gets the Application Message for the given messageId
        /// </summary>
        /// <param name="messageId">Message Id</param>
        public ApplicationMessage GetApplicationMessage(int messageId)
        {
            return DaoFactory.CreateDao<IApplicationMessageDao>().GetById(messageId);
        }

        /// <summary>
        /// Deletes the User Application Messages for the given Application Message Id
        /// </summary>
        /// <param name="applicationMessageId">Application Message Id</param>
        public void DeleteUserApplicationMessagesForMessage(int applicationMessageId)
        {
            // Removes the per-user records for one message; run this before
            // DeleteApplicationMessage if those records depend on the message.
            DaoFactory.CreateDao<IUserApplicationMessageDao>().DeleteUserApplicationMessagesForMessage(applicationMessageId);
        }

        /// <summary>
        /// Delete the Application Message for the given Application Message Id.
        /// </summary>
        /// <param name="applicationMessageId">Application Message Id</param>
        public void DeleteApplicationMessage(int applicationMessageId)
        {
            DaoFactory.CreateDao<IApplicationMessageDao>().DeleteById(applicationMessageId);
        }

        /// <summary>
        /// Saves the Application Message
        /// </summary>
        /// <param name="message">Application Message</param>
        public void SaveApplicationMessage(ApplicationMessage message)
        {
            DaoFactory.CreateDao<IApplicationMessageDao>().Save(message);
        }

        /// <summary>
        /// Saves the User Application Message
        /// </summary>
        /// <param name="userMessage">User Application message</param>
        public void SaveUserApplicationMessage(UserApplicationMessage userMessage)
        {
            DaoFactory.CreateDao<IUserApplicationMessageDao>().Save(userMessage);
        }

        /// <summary>
        /// Gets the User Application Message for the givemn user.
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <param name="messageId">Application Message Id</param>
        /// <returns>User Application Message</returns>
        public UserApplicationMessage GetUserApplicationMessage(int userId, int messageId)
        {
            return DaoFactory.CreateDao<IUserApplicationMessageDao>().GetUserApplicationMessage(userId, messageId);
        }


        /// <summary>
        /// Gets application messages for the given user
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <returns>Collection of message objects</returns>
        public ApplicationMessageCollection GetApplicationMessagesForUser(int userId)
        {
            // Returns only messages still to be shown to the user, unlike
            // GetUserApplicationMessages.
            return DaoFactory.CreateDao<IApplicationMessageDao>().GetUserApplicationMessagesToBeShown(userId);
        }

        /// <summary>
        /// For the given user, set the displayToUser property to false, effectively saying that all messages have to be dismissed by the user.
        /// </summary>
        /// <param name="userId">User Id</param>
        public void ClearApplicationMessagesForUser(int userId)
        {
            DaoFactory.CreateDao<IApplicationMessageDao>().ClearApplicationMessagesForUser(userId);
        }


        /// <summary>
        /// Deletes the User Application Messages for the given user id.
        /// </summary>
        /// <param name="userId">User Id</param>
        public void DeleteUserApplicationMessagesForUser(int userId)
        {
            DaoFactory.CreateDao<IUserApplicationMessageDao>().DeleteUserApplicationMessagesForUser(userId);
        }

        /// <summary>
        /// Get the Application messages for the given userId
        /// </summary>
        /// <param name="userId">useerId</param>
        /// <returns>Collection of Application message</returns>
        public ApplicationMessageCollection GetUserApplicationMessages(int userId)
        {
            return DaoFactory.CreateDao<IApplicationMessageDao>().GetUserApplicationMessages(userId);
        }
    }
}

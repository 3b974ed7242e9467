using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Settings are read by name. The names are the constants in ApplicationSettingKeys.
    /// </summary>
    public interface IApplicationService
    {
        /// <summary>
        /// settingName is a stored key such as ApplicationSettingKeys.AdminSiteUrl.
        /// </summary>
        ApplicationSetting GetApplicationSetting(string settingName);

        /// <summary>
        /// Gets all application settings.
        /// </summary>
        /// <returns>Returns <c>ApplicationSettingCollection</c>, collection of <c>ApplicationSetting</c>.</returns>
        ApplicationSettingCollection GetApplicationSettings();

        /// <summary>
        /// Gets the metadata.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        Metadata GetMetadata(string name);

        /// <summary>
        /// Imports the lead form from application level.
        /// </summary>
        /// <param name="leadTypeId">The lead type id.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="postAuthentication">if set to <c>true</c> [post authentication].</param>
        void ImportLeadFormFromApplicationLevel(int leadTypeId, ContentType contentType, int contentId, int siteId, bool postAuthentication);

        /// <summary>
        /// Saves a single setting. The reads above return either one setting by name or all of
        /// them.
        /// </summary>
        void SaveApplicationSetting(ApplicationSetting applicationSetting);

        /// <summary>
        /// Messages are stored per user id. This removes every message for that user.
        /// </summary>
        void DeleteUserApplicationMessagesForUser(int userId);

        ApplicationMessageCollection GetUserApplicationMessages(int userId);
    }
}

/*
 * Reads application messages by site and application type or per user, and clears or deletes them
 * per user or per site.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IApplicationMessageDao : IDao<ApplicationMessage>
    {
        /// <summary>
        /// Both filters are nullable, so callers may omit either; how null is treated is up to the
        /// implementation.
        /// </summary>
        ApplicationMessageCollection GetApplicationMessages(int? siteId, ApplicationType? applicationType);

        void ClearApplicationMessagesForUser(int userId);

        ApplicationMessageCollection GetUserApplicationMessagesToBeShown(int userId);

        void DeleteApplicationMessagesForSite(int siteId);

        ApplicationMessageCollection GetUserApplicationMessages(int userId);
    }
}

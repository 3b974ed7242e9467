using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the UserForumThread table.
    /// </summary>	
    public interface IUserForumThreadDao : IDao<UserForumThread>
    {
        /// <summary>
        /// Gets registered users who have to be sent email alerts when a new message it posted in a forum thread.
        /// </summary>
        /// <param name="forumThreadId">The forum thread id.</param>
        /// <returns>The collection of registered users needing email alert.</returns>
        UserForumThreadCollection GetRegisteredUsersForEmailAlert(int forumThreadId);

        /// <summary>
        /// Gets the attributes of a user who has posted into a forum thread.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="threadId">The thread id.</param>
        /// <returns>Attributes of the user who posted in the forum thread.</returns>
        UserForumThread GetUserForumThread(int userId, int threadId);

        /// <summary>
        /// Delete records in UserForumThread table for the site Id.
        /// </summary>
        /// <param name="siteId"></param>
        void DeleteUserForumThreads(int siteId);
    }
}

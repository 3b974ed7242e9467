using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="Email" /> objects.
    /// </summary>
    public interface IEmailDao : IDao<Email>
    {
        /// <summary>
        /// Gets the list of all emails for a specified contact.
        /// </summary>
        /// <param name="contactId">The id of the contact for which emails are to be retrieved.</param>
        /// <returns>The list of all emails for a specified contact.</returns>
        EmailCollection GetEmailCollection(int contactId);

        /// <summary>
        /// Gets the List of all emails for site administrators for a particular site.
        /// </summary>
        /// <param name="siteId">The id of the site for which admins email addresses are to be retrieved.</param>
        /// <returns>The List of all emails for site administrators for a particular site.</returns>
        EmailCollection GetSiteAdminEmails(int siteId);

        /// <summary>
        /// Gets the user emails for the given user ids.
        /// </summary>
        /// <param name="userIdList">The comman separated list of users for which email ids are to be fetched.</param>
        /// <returns>The user emails for the given user ids.</returns>
        EmailCollection GetUserEmails(string userIdList);

        /// <summary>
        /// Deletes all the email records where not associated with any other entity.
        /// </summary>
        void DeleteEmails();
    }
}

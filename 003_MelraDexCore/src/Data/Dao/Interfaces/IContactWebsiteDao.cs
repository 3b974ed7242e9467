using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Exposes methods for manipulating Contact Website objects.
    /// </summary>
    public interface IContactWebsiteDao : IDao<ContactWebsite>
    {
        /// <summary>
        /// Gets the list of all websites for the specified contact.
        /// </summary>
        /// <param name="contactId">The id of the contact for which all websites are to be retrieved.</param>
        /// <returns>The list of all websites for the specified contact.</returns>
        ContactWebsiteCollection GetContactWebsites(int contactId);

        /// <summary>
        /// Deletes all the contact website records for the given siteId.
        /// </summary>
        /// <param name="siteId">The id of the site where websites are to be deleted.</param>
        void DeleteContactWebsites(int siteId);
    }
}

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContactPhone" /> objects.
    /// </summary>
    public interface IContactPhoneDao : IDao<ContactPhone>
    {
        /// <summary>
        /// Gets the list of all phones for the specified contact.
        /// </summary>
        /// <param name="contactId">The id of the contact for which all phones are to be retrieved.</param>
        /// <returns>The list of all phones for the specified contact.</returns>
        ContactPhoneCollection GetContactPhones(int contactId);

        /// <summary>
        /// Deletes one phone of a contact; the contact id as well as the phone id are passed, so a
        /// phone id that belongs to a different contact is not expected to match.
        /// </summary>
        void DeleteContactPhone(int contactId, int contactPhoneId);

        /// <summary>
        /// Deletes all the contact phone records for the given siteId.
        /// </summary>
        /// <param name="siteId">The id of the site where phone numbers are to be deleted.</param>
        void DeleteContactPhones(int siteId);
    }
}

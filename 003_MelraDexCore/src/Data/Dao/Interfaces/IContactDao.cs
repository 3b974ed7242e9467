/*
 * Extends IDao<Contact> with contact id and contact reads keyed by ContactEntityType and entity
 * id, optionally narrowed by ContactType and GeoLocation, plus a site delete.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region Namespace Declarations

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;
    
    #endregion

    public interface IContactDao : IDao<Contact>
    {
        int GetContactIdByContactEntityTypeId(ContactEntityType contactEntityType, int contactEntityId);

        void DeleteContacts(int siteId);

        ContactCollection GetContacts(ContactEntityType contactEntityType, int contactEntityId);

        ContactCollection GetContacts(ContactEntityType contactEntityType, int contactEntityId, ContactType contactType, GeoLocation location);

        /// <summary>
        /// ContactType comes before contactEntityId here, but after it in the four-argument
        /// overload.
        /// </summary>
        ContactCollection GetContacts(ContactEntityType contactEntityType, ContactType contactType, int contactEntityId);
    }
}

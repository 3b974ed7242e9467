/*
 * Extends IDao<ContactAddress> with a read of one contact's addresses and a delete that takes a
 * site id rather than a contact id.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region Namespace Declarations

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;
    
    #endregion

    public interface IContactAddressDao : IDao<ContactAddress>
    {
        ContactAddressCollection GetContactAddresses(int contactId);
        void DeleteContactAddresses(int siteId);
    }
}

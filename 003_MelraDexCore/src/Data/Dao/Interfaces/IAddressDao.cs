/*
 * Adds to IDao<Address> a lookup of the addresses for one contact id and a parameterless delete.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IAddressDao : IDao<Address>
    {
        AddressCollection GetAddressCollection(int contactId);

        void DeleteAddresses();
    }
}

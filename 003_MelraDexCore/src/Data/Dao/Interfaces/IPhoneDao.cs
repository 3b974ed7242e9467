/*
 * Adds to IDao for Phone the phones of one contact, and a delete that takes no arguments.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IPhoneDao: IDao<Phone>
    {
        PhoneCollection GetPhoneCollection(int contactId);

        void DeletePhones();
    }
}

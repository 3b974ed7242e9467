/*
 * Extends IDao<ContactEmail> with a read of one contact's emails and deletes by email id or by
 * site id.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface IContactEmailDao : IDao<ContactEmail>
    {
        ContactEmailCollection GetContactEmails(int contactId);
            void DeleteContactEmail(int emailId);
        void DeleteContactEmails(int siteId);
    }
}

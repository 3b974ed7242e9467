/*
 * Maps contact phone link rows to ContactPhone entities for BaseDao. It adds helpers to list a
 * contact's phones, delete one phone link, and delete phones by site. Every helper opens its own
 * Database and runs one stored procedure, keeping no state between calls.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ContactPhoneDao : BaseDao<ContactPhone>, IContactPhoneDao
    {
        protected override string SelectStoredProcedureName
        {
            get { return "publicContact_GetContactPhoneDetail"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminContact_AddContactPhone"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminContact_UpdateContactPhone"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminContact_DeleteContactPhone"; }
        }

        /// <summary>
        /// Populates an entity object from a data reader
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ContactPhone entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ContactId = reader.GetInt32("contact_id");
            // contact_phone_id fills PhoneId. On the write side, the same value goes out as the
            // phoneId parameter, not as contactPhoneId.
            entity.PhoneId = reader.GetInt32("contact_phone_id");
            entity.IsPrimary = reader.GetBoolean("is_primary");
        }

        /// <summary>
        /// Populates the SQL command parameters from entity object
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContactPhone entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "contactId", DbType.Int32, entity.ContactId);
            db.AddInParameter(command, "phoneId", DbType.Int32, entity.PhoneId);
            // IsPrimary is sent as DbType.Boolean, matching the GetBoolean read of is_primary
            // above.
            db.AddInParameter(command, "isPrimary", DbType.Boolean, entity.IsPrimary);
        }

        /// <summary>
        /// Returns every phone row for the contact, each mapped by PopulateEntityFromReader. The
        /// collection is empty when none exist.
        /// </summary>
        public ContactPhoneCollection GetContactPhones(int contactId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicContact_GetContactPhoneByContactIdList");

            database.AddInParameter(command, "contactId", DbType.Int32, contactId);

            ContactPhoneCollection collection = new ContactPhoneCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContactPhone entity = new ContactPhone();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes a phone link identified by both the contact id and the contact phone id, so both
        /// must be given. The call reports nothing about how many rows were removed.
        /// </summary>
        public void DeleteContactPhone(int contactId, int contactPhoneId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContact_DeleteContactPhoneByContactIdContactPhoneId");

            database.AddInParameter(command, "contactId", DbType.Int32, contactId);
            database.AddInParameter(command, "contactPhoneId", DbType.Int32, contactPhoneId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes phones by site id in a single procedure call that returns no value.
        /// </summary>
        public void DeleteContactPhones(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContact_DeleteContactPhoneBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }
    }
}

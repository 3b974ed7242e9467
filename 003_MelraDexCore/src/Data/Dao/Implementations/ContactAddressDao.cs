/*
 * Maps contact address link rows to ContactAddress entities for BaseDao and adds two set-wide
 * operations: listing a contact's addresses and deleting addresses by site. Each method opens its
 * own Database from DatabaseFactory and calls one named stored procedure, so calls share no state.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ContactAddressDao : BaseDao<ContactAddress>, IContactAddressDao
    {
        protected override string SelectStoredProcedureName
        {
            get { return "publicContact_GetContactAddressDetail"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminContact_AddContactAddress"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminContact_UpdateContactAddress"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminContact_DeleteContactAddress"; }
        }

        /// <summary>
        /// Populates an entity object from a data reader
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ContactAddress entity)
        {
            // After the base mapping, the contact_address_id column is read into AddressId. This
            // read must stay in step with the contactAddressId parameter written below.
            base.PopulateEntityFromReader(reader, entity);
            entity.ContactId = reader.GetInt32("contact_id");
            entity.AddressId = reader.GetInt32("contact_address_id");
            entity.IsPrimary = reader.GetBoolean("is_primary");
        }

        /// <summary>
        /// Populates the SQL command parameters from entity object
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContactAddress entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "contactId", DbType.Int32, entity.ContactId);
            db.AddInParameter(command, "contactAddressId", DbType.Int32, entity.AddressId);
            db.AddInParameter(command, "isPrimary", DbType.Boolean, entity.IsPrimary);
        }

        
        /// <summary>
        /// Returns every address row for the contact, each mapped by PopulateEntityFromReader. The
        /// collection is empty rather than null when the contact has no addresses.
        /// </summary>
        public ContactAddressCollection GetContactAddresses(int contactId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicContact_GetContactAddressByContactIdList");

            database.AddInParameter(command, "contactId", DbType.Int32, contactId);

            ContactAddressCollection collection = new ContactAddressCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContactAddress entity = new ContactAddress();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Removes contact addresses by site id in a single procedure call. No row count is
        /// returned, so a site with no addresses goes unreported.
        /// </summary>
        public void DeleteContactAddresses(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContact_DeleteContactAddressBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }
    }
}

/*
 * Maps contact email link rows to ContactEmail entities for BaseDao and adds list and delete
 * helpers: all emails of a contact, one email by id, and all emails of a site. Each helper builds
 * its own Database and stored procedure command, so calls share no state.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ContactEmailDao : BaseDao<ContactEmail>, IContactEmailDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminContact_AddContactEmail"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicContact_GetContactEmailList"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminContact_UpdateContactEmail"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminContact_DeleteContactEmail"; }
        }

        /// <summary>
        /// Populates the SQL command parameters from entity object
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContactEmail entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // contactEmailId carries EmailId, mirroring the contact_email_id column read in
            // PopulateEntityFromReader.
            db.AddInParameter(command, "contactId", DbType.Int32, entity.ContactId);
            db.AddInParameter(command, "contactEmailId", DbType.Int32, entity.EmailId);
            db.AddInParameter(command, "isPrimary", DbType.Int32, entity.IsPrimary);
        }

        /// <summary>
        /// Populates an entity object from a data reader
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ContactEmail entity)
        {
            // The base mapping runs first. The three columns read here must be present in every
            // result set passed to this method, including the list query below.
            base.PopulateEntityFromReader(reader, entity);
            entity.ContactId = reader.GetInt32("contact_id");
            entity.EmailId = reader.GetInt32("contact_email_id");
            entity.IsPrimary = reader.GetBoolean("is_primary");
        }

        /// <summary>
        /// Returns each email row for the contact. The collection is empty, not null, when the
        /// contact has no emails.
        /// </summary>
        public ContactEmailCollection GetContactEmails(int contactId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicContact_GetContactEmailByContactIdList");

            database.AddInParameter(command, "contactId", DbType.Int32, contactId);

            ContactEmailCollection collection = new ContactEmailCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContactEmail entity = new ContactEmail();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes by email id alone, with no contact id passed. The call returns nothing, so it
        /// does not report whether a row was found.
        /// </summary>
        public void DeleteContactEmail(int emailId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContact_DeleteContactEmailByEmailId");

            database.AddInParameter(command, "emailId", DbType.Int32, emailId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes emails by site id in one procedure call, like the by-site delete methods in the
        /// other contact DAOs.
        /// </summary>
        public void DeleteContactEmails(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContact_DeleteContactEmailBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }
    }
}

/*
 * Maps contact website link rows to ContactWebsite entities for BaseDao and adds two helpers:
 * listing a contact's websites and deleting websites by site id. Each helper creates its own
 * Database and stored procedure command, so calls share no state.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ContactWebsiteDao : BaseDao<ContactWebsite>,
                                            IContactWebsiteDao
    {
        protected override string SelectStoredProcedureName
        {
            get { return "publicContact_GetContactWebsiteDetail"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminContact_AddContactWebsite"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminContact_UpdateContactWebsite"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminContact_DeleteContactWebsite"; }
        }

        /// <summary>
        /// Populates an entity object from a data reader
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ContactWebsite entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ContactId = reader.GetInt32("contact_id");
            // contact_website_id is read into WebsiteId and written back as the websiteId
            // parameter below, so the two names must change together.
            entity.WebsiteId = reader.GetInt32("contact_website_id");
            entity.IsPrimary = reader.GetBoolean("is_primary");
        }

        /// <summary>
        /// Populates the SQL command parameters from entity object
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContactWebsite entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "contactId", DbType.Int32, entity.ContactId);
            db.AddInParameter(command, "websiteId", DbType.Int32, entity.WebsiteId);
            db.AddInParameter(command, "isPrimary", DbType.Boolean, entity.IsPrimary);
        }

        /// <summary>
        /// Returns each website row for the contact, and an empty collection means none. The using
        /// block disposes the reader even if mapping a row throws.
        /// </summary>
        public ContactWebsiteCollection GetContactWebsites(int contactId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicContact_GetContactWebsiteByContactIdList");

            database.AddInParameter(command, "contactId", DbType.Int32, contactId);

            ContactWebsiteCollection collection = new ContactWebsiteCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContactWebsite entity = new ContactWebsite();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes websites by site id in one procedure call and returns no row count.
        /// </summary>
        public void DeleteContactWebsites(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContact_DeleteContactWebsiteBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }
    }
}

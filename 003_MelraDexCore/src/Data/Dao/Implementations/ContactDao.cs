/*
 * Maps Contact rows to Contact entities and gives BaseDao its stored procedure names. Each row
 * ties a contact to an owning entity by type and id and carries four 64-bit country flag values.
 * The query methods find contacts by owning entity, optionally narrowed by contact type or by the
 * country flags of a GeoLocation. Each converts the ContactEntityType and ContactType enums to int
 * parameters and fills entities through the same PopulateEntityFromReader. Deletion by site runs
 * as one procedure call.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ContactDao : BaseDao<Contact>, IContactDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminContact_AddContact"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicContact_GetContactDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminContact_UpdateContact"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminContact_DeleteContact"; }
        }

        /// <summary>
        /// Populates an entity object from a data reader
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Contact entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            // contact_entity_type_id is cast straight to the ContactEntityType enum. C# does not
            // check this cast, so an integer with no matching member still yields an enum value
            // holding that number.
            entity.ContactEntityTypeId = (ContactEntityType) reader.GetInt32("contact_entity_type_id");
            entity.ContactEntityId = reader.GetInt32("contact_entity_id");
            entity.ContactTypeId = reader.GetInt32("contact_type_id");
            // The four flag columns are read as 64-bit integers and stored unchanged, matching the
            // Int64 parameters written back below.
            entity.CountryFlag1 = reader.GetInt64("country_flag1");
            entity.CountryFlag2 = reader.GetInt64("country_flag2");
            entity.CountryFlag3 = reader.GetInt64("country_flag3");
            entity.CountryFlag4 = reader.GetInt64("country_flag4");
        }

        /// <summary>
        /// Populates the SQL command parameters from entity object
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Contact entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // The enum is cast back to int, so the stored value is its underlying number: the
            // reverse of the read above.
            db.AddInParameter(command, "contactEntityTypeId", DbType.Int32, (int)entity.ContactEntityTypeId);
            db.AddInParameter(command, "contactEntityId", DbType.Int32, entity.ContactEntityId);
            db.AddInParameter(command, "contactTypeId", DbType.Int32, entity.ContactTypeId);
            db.AddInParameter(command, "countryFlag1", DbType.Int64, entity.CountryFlag1);
            db.AddInParameter(command, "countryFlag2", DbType.Int64, entity.CountryFlag2);
            db.AddInParameter(command, "countryFlag3", DbType.Int64, entity.CountryFlag3);
            db.AddInParameter(command, "countryFlag4", DbType.Int64, entity.CountryFlag4);
        }

        /// <summary>
        /// Returns the contact id for the given owner, or -1 when the procedure returns no row.
        /// Callers must test for -1, since an int cannot be null.
        /// </summary>
        public int GetContactIdByContactEntityTypeId(ContactEntityType contactEntityType, int contactEntityId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicContact_GetContactIdByContactEntityTypeId");

            database.AddInParameter(command, "contactEntityTypeId", DbType.Int32, (int)contactEntityType);
            database.AddInParameter(command, "contactEntityId", DbType.Int32, contactEntityId);

            int retVal = -1;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // An if rather than a while means only the first row decides the result, and any
                // further rows are ignored.
                if (reader.Read())
                    retVal = reader.GetInt32("contact_id");
            }

            return retVal;
        }


        /// <summary>
        /// Deletes contacts by site id through a single procedure call and returns nothing, not
        /// even an affected row count.
        /// </summary>
        public void DeleteContacts(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContact_DeleteContactBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Lists all contacts of one owning entity, each mapped by PopulateEntityFromReader. An
        /// empty collection means none were found.
        /// </summary>
        public ContactCollection GetContacts(ContactEntityType contactEntityType, int contactEntityId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContact_GetContactByEntityTypeEntityIdList");
            database.AddInParameter(command, "contactEntityTypeId", DbType.Int32, (int)contactEntityType);
            database.AddInParameter(command, "contactEntityId", DbType.Int32, contactEntityId);

            ContactCollection collection = new ContactCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Contact entity = new Contact();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Works like the two-argument overload but also passes the contact type, so the procedure
        /// can narrow by it. Here contactEntityId comes last in the argument list, unlike in the
        /// other overloads.
        /// </summary>
        public ContactCollection GetContacts(ContactEntityType contactEntityType, ContactType contactType, int contactEntityId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContact_GetContactByContactTypeIdList");
            database.AddInParameter(command, "contactEntityTypeId", DbType.Int32, (int)contactEntityType);
            database.AddInParameter(command, "contactTypeId", DbType.Int32, (int)contactType);
            database.AddInParameter(command, "contactEntityId", DbType.Int32, contactEntityId);

            ContactCollection collection = new ContactCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Contact entity = new Contact();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Lists the contacts of an owner and type that match a location, sending the location's
        /// four country flags as Int64 parameters. location is dereferenced before the command
        /// runs, so a null location throws NullReferenceException and no query is made.
        /// </summary>
        public ContactCollection GetContacts(
            ContactEntityType contactEntityType, int contactEntityId, ContactType contactType,
            GeoLocation location)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicContact_GetContactByEntityTypeEntityIdLocationDetail");
            database.AddInParameter(command, "contactEntityTypeId", DbType.Int32, (int)contactEntityType);
            database.AddInParameter(command, "contactEntityId", DbType.Int32, contactEntityId);
            database.AddInParameter(command, "contactTypeId", DbType.Int32, (int)contactType);
            database.AddInParameter(command, "countryFlag1", DbType.Int64, location.CountryFlag1);
            database.AddInParameter(command, "countryFlag2", DbType.Int64, location.CountryFlag2);
            database.AddInParameter(command, "countryFlag3", DbType.Int64, location.CountryFlag3);
            database.AddInParameter(command, "countryFlag4", DbType.Int64, location.CountryFlag4);

            ContactCollection collection = new ContactCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Contact entity = new Contact();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }
    }
}

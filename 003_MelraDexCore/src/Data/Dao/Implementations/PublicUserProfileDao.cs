/*
 * Reads and writes public user profiles through stored procedures, with each call getting
 * Enterprise Library's default database from DatabaseFactory.CreateDatabase(). The four
 * procedure-name overrides and the two Populate methods plug into BaseDao<PublicUserProfile> for
 * single-row work. The public methods add lookups by user id, by a list of ids and by site, plus
 * bulk deletes. Each method builds its own command, runs it and maps rows through a
 * NullableDataReader that a using block disposes, so the class keeps no state of its own between
 * calls. The paged listing methods fill PublicUserProfileInformation objects by hand and add the
 * email column.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Data.Common;

    using Entities;
    using Collections;
    using Interfaces;
    using CompositeEntities;

    using Microsoft.Practices.EnterpriseLibrary.Data;

    using MelraDex.Core.Caching;
    using MelraDex.Core.Interception;

    /// <summary>
    /// The Interceptor attribute attaches CachingInterceptor to this class; what happens to the
    /// calls is decided in that interceptor, not here.
    /// </summary>
    [Interceptor(typeof (CachingInterceptor))]
    public sealed class PublicUserProfileDao : BaseDao<PublicUserProfile>, IPublicUserProfileDao
    {
        #region U3/4 Stored procedures

        /// <summary>
        /// Each of the four overrides returns a fixed procedure name to the base class, so renaming
        /// a procedure in the database means changing the matching string here.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "publicUser_AddPublicUserProfile"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicUser_GetPublicUserProfileDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminUser_UpdatePublicUserProfile"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminUser_DeletePublicUserProfile"; }
        }

        #endregion

        /// <summary>
        /// Calls the base first, then adds one input parameter per profile field. The names must
        /// match the parameters declared by the procedures that receive them. Salutation and
        /// CountryId go in as Int32, although they are read back through GetNullableInt32.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PublicUserProfile entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "publicUserId", DbType.Int32, entity.PublicUserId);
            db.AddInParameter(command, "salutation", DbType.Int32, entity.Salutation);
            db.AddInParameter(command, "firstName", DbType.String, entity.FirstName);
            db.AddInParameter(command, "lastname", DbType.String, entity.LastName);
            db.AddInParameter(command, "addressLine1", DbType.String, entity.AddressLine1);
            db.AddInParameter(command, "addressLine2", DbType.String, entity.AddressLine2);
            db.AddInParameter(command, "city", DbType.String, entity.City);
            db.AddInParameter(command, "state", DbType.String, entity.State);
            db.AddInParameter(command, "countryId", DbType.Int32, entity.CountryId);
            db.AddInParameter(command, "phoneNumber", DbType.String, entity.PhoneNumber);
            db.AddInParameter(command, "postalCode", DbType.String, entity.PostalCode);
            db.AddInParameter(command, "company", DbType.String, entity.Company);
        }

        /// <summary>
        /// Runs the base mapping, then copies the profile columns. GetProfile and
        /// GetPublicUserProfiles reuse this mapping, so their procedures must return every column
        /// named here. Salutation and CountryId are the two columns read with GetNullableInt32,
        /// while public_user_id is read as a plain Int32.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PublicUserProfile entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.PublicUserId = reader.GetInt32("public_user_id");
            entity.Salutation = reader.GetNullableInt32("salutation");
            entity.FirstName = reader.GetString("first_name");
            entity.LastName = reader.GetString("last_name");
            entity.AddressLine1 = reader.GetString("address_line1");
            entity.AddressLine2 = reader.GetString("address_line2");
            entity.City = reader.GetString("city");
            entity.State = reader.GetString("state");
            entity.CountryId = reader.GetNullableInt32("country_id");
            entity.PhoneNumber = reader.GetString("phone_number");
            entity.PostalCode = reader.GetString("postal_code");
            entity.Company = reader.GetString("company");
        }

        /// <summary>
        /// Looks a profile up by userId, a different key from PublicUserId, through its own
        /// procedure rather than the base select. Only the first row is read. When the procedure
        /// returns no row, the method returns null, so callers must check before use.
        /// </summary>
        public PublicUserProfile GetProfile(int userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicUser_GetPublicUserProfileByUserIdDetail");
            database.AddInParameter(command, "userId", DbType.Int32, userId);
            PublicUserProfile entity = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    entity = new PublicUserProfile();
                    this.PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }

        /// <summary>
        /// Removes the profiles the procedure ties to siteId in one call. Nothing is returned, so
        /// the caller cannot tell how many rows were affected.
        /// </summary>
        public void DeletePublicUserProfiles(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_DeletePublicUserProfileBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes by publicUserId through a separate procedure rather than the base delete that
        /// works from an entity.
        /// </summary>
        public void DeletePublicUserProfileByPublicUserId(int publicUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_DeletePublicUserProfileByPublicUserIdList");
            database.AddInParameter(command, "publicUserId", DbType.Int32, publicUserId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Returns one page of profile information for a site and a bulk email type. pageSize and
        /// pageIndex are passed straight to the procedure, which alone decides how a page is cut
        /// and where the index starts. No total count is returned, unlike the paged lists in
        /// RegionDao.
        /// </summary>
        public PublicUserProfileInformationCollection GetPublicUserProfileInformationByBulkEmailTypeIdSiteId(
            int bulkEmailTypeId, int siteId, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand(
                "adminUser_GetPublicUserProfileInfoByBulkEmailTypeIdSiteIdList");
            database.AddInParameter(command, "bulkEmailTypeId", DbType.Int32, bulkEmailTypeId);
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);

            PublicUserProfileInformationCollection publicUserProfileInformationCollection =
                new PublicUserProfileInformationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // PopulateEntityFromReader takes a PublicUserProfile, so this loop maps into
                // PublicUserProfileInformation by hand. It repeats the profile columns and adds
                // email, so a new profile column has to be added here, in the site-only method
                // below and in PopulateEntityFromReader.
                while (reader.Read())
                {
                    PublicUserProfileInformation userProfileInformation = new PublicUserProfileInformation();

                    userProfileInformation.PublicUserId = reader.GetInt32("public_user_id");
                    userProfileInformation.Salutation = reader.GetNullableInt32("salutation");
                    userProfileInformation.FirstName = reader.GetString("first_name");
                    userProfileInformation.LastName = reader.GetString("last_name");
                    userProfileInformation.AddressLine1 = reader.GetString("address_line1");
                    userProfileInformation.AddressLine2 = reader.GetString("address_line2");
                    userProfileInformation.City = reader.GetString("city");
                    userProfileInformation.State = reader.GetString("state");
                    userProfileInformation.CountryId = reader.GetNullableInt32("country_id");
                    userProfileInformation.PhoneNumber = reader.GetString("phone_number");
                    userProfileInformation.PostalCode = reader.GetString("postal_code");
                    userProfileInformation.Company = reader.GetString("company");
                    userProfileInformation.Email = reader.GetString("email");

                    publicUserProfileInformationCollection.Add(userProfileInformation);
                }
            }
            return publicUserProfileInformationCollection;
        }

        /// <summary>
        /// Same mapping and paging as the method above, filtered by site only, with the same
        /// by-hand column list.
        /// </summary>
        public PublicUserProfileInformationCollection GetPublicUserProfileInformationBySiteId(int siteId, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand(
                "adminUser_GetPublicUserProfileInfoBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);

            PublicUserProfileInformationCollection publicUserProfileInformationCollection =
                new PublicUserProfileInformationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    PublicUserProfileInformation userProfileInformation = new PublicUserProfileInformation();

                    userProfileInformation.PublicUserId = reader.GetInt32("public_user_id");
                    userProfileInformation.Salutation = reader.GetNullableInt32("salutation");
                    userProfileInformation.FirstName = reader.GetString("first_name");
                    userProfileInformation.LastName = reader.GetString("last_name");
                    userProfileInformation.AddressLine1 = reader.GetString("address_line1");
                    userProfileInformation.AddressLine2 = reader.GetString("address_line2");
                    userProfileInformation.City = reader.GetString("city");
                    userProfileInformation.State = reader.GetString("state");
                    userProfileInformation.CountryId = reader.GetNullableInt32("country_id");
                    userProfileInformation.PhoneNumber = reader.GetString("phone_number");
                    userProfileInformation.PostalCode = reader.GetString("postal_code");
                    userProfileInformation.Company = reader.GetString("company");
                    userProfileInformation.Email = reader.GetString("email");

                    publicUserProfileInformationCollection.Add(userProfileInformation);
                }
            }
            return publicUserProfileInformationCollection;
        }

        /// <summary>
        /// publicUserIds is a single string holding several ids; its format is whatever the
        /// procedure parses, and the method does not check it. Results are keyed by PublicUserId so
        /// callers can find each profile directly.
        /// </summary>
        public Dictionary<int, PublicUserProfile> GetPublicUserProfiles(string publicUserIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand(
                "publicUser_GetPublicUserProfileByUserIds");
            database.AddInParameter(command, "publicUserIds", DbType.String, publicUserIds);

            Dictionary<int, PublicUserProfile> publicUserProfiles = new Dictionary<int, PublicUserProfile>();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    PublicUserProfile publicUserProfile = new PublicUserProfile();
                    this.PopulateEntityFromReader(reader, publicUserProfile);
                    // Dictionary.Add throws ArgumentException on a repeated key, so the procedure
                    // must return at most one row per public_user_id. Ids with no profile simply
                    // have no entry in the result.
                    publicUserProfiles.Add(publicUserProfile.PublicUserId, publicUserProfile);
                }
            }
            return publicUserProfiles;
        }
    }
}

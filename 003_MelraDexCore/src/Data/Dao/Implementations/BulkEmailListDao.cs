using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// DAO class for the BulkEmailList
    /// </summary>
    public sealed class BulkEmailListDao : BaseDao<BulkEmailList>, IBulkEmailListDao
    {
        /// <summary>
        /// Name of stored procedure used in database insert operations
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminBulkEmail_AddBulkEmailList"; }

        }

        /// <summary>
        /// Name of stored procedure used in database single row select operations
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "adminBulkEmail_GetBulkEmailListDetail"; }
        }

        /// <summary>
        /// Name of stored procedure used in database update operations
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminBulkEmail_UpdateBulkEmailList"; }
        }

        /// <summary>
        /// Name of stored procedure used in database delete operations
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminBulkEmail_DeleteBulkEmailList"; }
        }

        /// <summary>
        /// Populates parameters of the passed <see cref="System.Data.Common.DbCommand"/> with the corresponding data from the specified entity
        /// </summary>
        /// <param name="db">Database context used in describing parameters</param>
        /// <param name="command">Command to be populated</param>
        /// <param name="entity">Source object for the parameter values</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, BulkEmailList entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            // The provider enum is passed as providerId; the read side casts provider_id back to
            // EmailProvider, so both must use the same numbering.
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "providerId", DbType.Int32, entity.Provider);
            // The provider's own list id is a string, not an integer, and is sent as
            // DbType.String.
            db.AddInParameter(command, "providerListId", DbType.String, entity.ProviderListId);
        }

        /// <summary>
        /// Populates the target <see cref="BulkEmailList"/> instance with the data the passed <see cref="NullableDataReader"/> object retrieved from the database
        /// </summary>
        /// <param name="reader">Reader to retrieve data from</param>
        /// <param name="entity">Target object to populate</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, BulkEmailList entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetInt32("site_id");
            // The stored integer is cast to EmailProvider without a range check, so a value with
            // no matching member still yields an enum value rather than an error.
            entity.Provider = (EmailProvider)reader.GetInt32("provider_id");
            entity.ProviderListId = reader.GetString("provider_list_id");
        }

        /// <summary>
        /// Deletes a bulk email list by site
        /// </summary>
        /// <param name="siteId">Id of site list to be deleted</param>
        public void DeleteBulkEmailList(int siteId)
        {
            // Removes every bulk email list for the site, across all providers, despite the
            // singular method name.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminBulkEmail_DeleteBulkEmailListBySiteIdList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Retrieves a list of bulk email lists by site
        /// </summary>
        /// <param name="siteId">Id of site list to retrieve</param>
        /// <returns>Requested email list collection</returns>
        public BulkEmailListCollection GetBulkEmailListBySite(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminBulkEmail_GetBulkEmailListBySiteIdList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            // The collection is created before reading, so a site with no lists gives an empty
            // collection rather than null.
            BulkEmailListCollection bulkEmailListCollection = new BulkEmailListCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    BulkEmailList bulkEmailList = new BulkEmailList();
                    PopulateEntityFromReader(reader, bulkEmailList);

                    bulkEmailListCollection.Add(bulkEmailList);
                }
            }

            return bulkEmailListCollection;
        }

        /// <summary>
        /// Retrieves a list of all bulk email lists
        /// </summary>
        /// <returns>Requested email list collection</returns>
        public BulkEmailListCollection GetBulkEmailLists()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminBulkEmail_GetBulkEmailListList");

            // Takes no parameters and loads every list for every site and provider into memory.
            BulkEmailListCollection bulkEmailListCollection = new BulkEmailListCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    BulkEmailList bulkEmailList = new BulkEmailList();
                    PopulateEntityFromReader(reader, bulkEmailList);

                    bulkEmailListCollection.Add(bulkEmailList);
                }
            }

            return bulkEmailListCollection;
        }

        /// <summary>
        /// Get a list for a specific site AND provider
        /// </summary>
        /// <param name="siteId">Id of site list to retrieve</param>
        /// <param name="provider">Id of provider list to retrieve</param>
        /// <returns>Requested email list, or null if none exists</returns>
        public BulkEmailList GetBulkEmailList(int siteId, EmailProvider provider)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminBulkEmail_GetBulkEmailListBySiteIdProviderIdList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // The enum is cast to int here, matching the providerId parameter type used when
            // saving.
            db.AddInParameter(command, "providerId", DbType.Int32, (int)provider);

            BulkEmailList bulkEmailList = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is used, so if the table held two lists for one site and
                // provider the others are not seen.
                if(reader.Read())
                {
                    bulkEmailList = new BulkEmailList();
                    PopulateEntityFromReader(reader, bulkEmailList);
                }
            }

            return bulkEmailList;
        }

    }
}

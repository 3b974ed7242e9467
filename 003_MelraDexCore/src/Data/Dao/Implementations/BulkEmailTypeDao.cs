/*
 * Maps bulk email type records between the database and BulkEmailType entities through stored
 * procedures. BaseDao runs the single-record operations using the four procedure-name overrides
 * and the two populate overrides here: PopulateParametersFromEntity fills a command from an
 * entity, and PopulateEntityFromReader fills an entity from one row. Both per-site list queries
 * reuse PopulateEntityFromReader for every row, so list results have the same shape as a
 * single-record load. Each public method creates its own Database from the default configuration
 * and runs one command.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;


namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// BulkEmailType Dao
    /// </summary>
    public sealed class BulkEmailTypeDao : BaseDao<BulkEmailType>, IBulkEmailTypeDao
    {

        /// <summary>
        /// BaseDao uses these procedure names for the single-record insert, select, update and
        /// delete, so each name has to match a procedure in the target database.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminBulkEmail_AddBulkEmailType"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminBulkEmail_GetBulkEmailTypeDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminBulkEmail_UpdateBulkEmailType"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminBulkEmail_DeleteBulkEmailType"; }
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, BulkEmailType entity)
        {
            // The base parameters are added first, then the type's own fields; these parameter
            // names have to match what the insert and update procedures declare.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "Name", DbType.String, entity.Name);
            db.AddInParameter(command, "VendorSpecific", DbType.Boolean, entity.VendorSpecific);
            db.AddInParameter(command, "SiteContentDriven", DbType.Boolean, entity.SiteContentDriven);
            db.AddInParameter(command, "UniquePerUser", DbType.Boolean, entity.UniquePerUser);
            db.AddInParameter(command, "Recurring", DbType.Boolean, entity.Recurring);
            db.AddInParameter(command, "EmailsPerUser", DbType.Int32, entity.EmailsPerUser);
            db.AddInParameter(command, "EmailProviderId", DbType.Int32, entity.EmailProvider);
            db.AddInParameter(command, "SiteId", DbType.Int32, entity.SiteId);
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, BulkEmailType entity)
        {
            // Base columns are read first, and every column below must be present in each result
            // set that feeds this method, including the per-site list procedures.
            base.PopulateEntityFromReader(reader, entity);
            entity.Name = reader.GetString("name");
            entity.VendorSpecific = reader.GetBoolean("vendor_specific");
            entity.SiteContentDriven = reader.GetBoolean("site_content_driven");
            entity.UniquePerUser = reader.GetBoolean("unique_per_user");
            entity.Recurring = reader.GetBoolean("recurring");
            // emails_per_user is the only column here read as a nullable integer, so a NULL in the
            // row stays null on the entity.
            entity.EmailsPerUser = reader.GetNullableInt32("emails_per_user");
            entity.SiteId = reader.GetInt32("site_id");
            // The integer id is cast to EmailProvider with no range check, so an id that matches
            // no enum member still loads as that bare number.
            entity.EmailProvider = (EmailProvider) reader.GetInt32("email_provider_id");
        }

        /// <summary>
        /// Deletes all BulkEmailType objects by site id.
        /// </summary>
        /// <param name="siteId">The site id to delete</param>
        public void DeleteBulkEmailType(int siteId)
        {
            // This removes every type for the site in one procedure call, not a single record, and
            // returns nothing, so the caller cannot see how many rows were affected.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_DeleteBulkEmailTypeBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the list of available bulk email type by site Id.
        /// </summary>
        /// <param name="siteId">The site Id to query</param>
        /// <returns></returns>
        public BulkEmailTypeCollection GetBulkEmailTypes(int siteId)
        {
            // Each row becomes a new entity filled by the same mapper as the single-record load;
            // if no rows come back, the result is an empty collection, never null.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command;
            command = database.GetStoredProcCommand("adminBulkEmail_GetBulkEmailTypeBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            BulkEmailTypeCollection items = new BulkEmailTypeCollection();

            // The using block disposes the reader as soon as the loop has read the last row.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    BulkEmailType entity = new BulkEmailType();
                    PopulateEntityFromReader(reader, entity);
                    items.Add(entity);
                }
            }

            return items;
        }

        /// <summary>
        /// Returns a list of BulkEmailType optionally sorted and paginated
        /// For fast paginated results, make sure startRowIndex and endRowIndex are supplied
        /// (i.e., are not int.MinValue and int.MaxValue)
        /// </summary>
        /// <param name="siteId">The site id</param>
        /// <param name="startRowIndex">The starting index (1 based)</param>
        /// <param name="endRowIndex">The ending index (1 based)</param>
        /// <param name="sortBy">The column to sort by</param>
        /// <param name="sortOrder">The sort order</param>
        public BulkEmailTypeCollection GetBulkEmailTypes(int siteId, int startRowIndex, int endRowIndex, string sortBy, string sortOrder)
        {
            // The arguments pass straight through; for example, 11 and 20 ask for rows eleven to
            // twenty. This method does no sorting or slicing itself.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminBulkEmail_GetBulkEmailTypesSortedList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
            database.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);
            database.AddInParameter(command, "sortBy", DbType.String, sortBy);
            database.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            // totalCount is declared as an output parameter so the procedure can report a count
            // alongside the rows it returns.
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            BulkEmailTypeCollection items = new BulkEmailTypeCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    BulkEmailType entity = new BulkEmailType();
                    PopulateEntityFromReader(reader, entity);
                    items.Add(entity);
                }
            }

            // In ADO.NET, output parameter values can be read only after the reader is closed, so
            // this read has to stay after the using block. A null value leaves TotalCount null.
            items.TotalCount = (int?)database.GetParameterValue(command, "totalCount");

            return items;
        }
    }
}

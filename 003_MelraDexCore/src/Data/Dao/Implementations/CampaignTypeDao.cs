/*
 * Maps CampaignType entities to and from stored procedure parameters and result columns, and adds
 * site-level and bulk-email-type-level queries on top of BaseDao. The four name overrides and two
 * mapping overrides are hooks for BaseDao. Every query method in the ICampaignTypeDao region
 * follows the same path: it creates the default database, builds a stored procedure command, adds
 * parameters, and turns each result row into a new CampaignType through PopulateEntityFromReader.
 * The paged queries also read a totalCount output parameter after the reader closes and store it
 * on the returned collection.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Represents a Data Access Object for the CampaignType entity
    /// </summary>
    public sealed class CampaignTypeDao : BaseDao<CampaignType>, ICampaignTypeDao
    {
        /// <summary>
        /// Returns the stored procedure name for inserts. These four overrides only supply names,
        /// so renaming a procedure in the database means changing the matching string here.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminBulkEmail_AddCampaignType"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminBulkEmail_GetCampaignTypeDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminBulkEmail_UpdateCampaignType"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminBulkEmail_DeleteCampaignType"; }
        }

        /// <summary>
        /// The base parameters are added first, and then the CampaignType fields. Each parameter
        /// name must match a parameter of the called procedure. These are the same parameter names
        /// whether the base uses this for insert or update.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, CampaignType entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "bulkEmailTypeId", DbType.Int32, entity.BulkEmailTypeId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "vendorSpecific", DbType.Boolean, entity.VendorSpecific);
            db.AddInParameter(command, "siteContentDriven", DbType.Boolean, entity.SiteContentDriven);
            db.AddInParameter(command, "uniquePerUser", DbType.Boolean, entity.UniquePerUser);
            db.AddInParameter(command, "recurring", DbType.Boolean, entity.Recurring);
            db.AddInParameter(command, "emailsPerUser", DbType.Int32, entity.EmailsPerUser);
            db.AddInParameter(command, "emailProviderId", DbType.Int32, (int)entity.EmailProvider);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "fromName", DbType.String, entity.FromName);
            db.AddInParameter(command, "fromEmail", DbType.String, entity.FromEmail);
            db.AddInParameter(command, "subject", DbType.String, entity.EmailSubject);
            db.AddInParameter(command, "scheduleId", DbType.Int32, entity.ScheduleId);
            db.AddInParameter(command, "recipientsCappedEnabled", DbType.Boolean, entity.RecipientsCappedEnabled);
        }

        /// <summary>
        /// Column names are snake_case versions of the parameter names. The base columns are read
        /// first, then the CampaignType columns, so every procedure whose rows pass through here
        /// must return all of these columns.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignType entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.BulkEmailTypeId = reader.GetInt32("bulk_email_type_id");
            entity.Name = reader.GetString("name");
            entity.VendorSpecific = reader.GetBoolean("vendor_specific");
            entity.SiteContentDriven = reader.GetBoolean("site_content_driven");
            entity.UniquePerUser = reader.GetBoolean("unique_per_user");
            entity.Recurring = reader.GetBoolean("recurring");
            // EmailsPerUser and ScheduleId are read with the nullable getter, so a NULL column
            // gives null. The other int and bool columns use non-nullable getters.
            entity.EmailsPerUser = reader.GetNullableInt32("emails_per_user");
            entity.SiteId = reader.GetInt32("site_id");
            // A C# cast from int to an enum does not validate. An id with no matching
            // EmailProvider member still produces a value, just not a named one.
            entity.EmailProvider = (EmailProvider)reader.GetInt32("email_provider_id");
            entity.FromName = reader.GetString("from_name");
            entity.FromEmail = reader.GetString("from_email");
            entity.EmailSubject = reader.GetString("subject");
            entity.ScheduleId = reader.GetNullableInt32("schedule_id");
            entity.RecipientsCappedEnabled = reader.GetBoolean("recipients_capped_enabled");
        }

        #region ICampaignTypeDao

        /// <summary>
        /// Removes campaign types by site id in one call. ExecuteNonQuery returns an affected-row
        /// count, but it is discarded, so callers cannot tell whether anything was deleted.
        /// </summary>
        public void DeleteCampaignTypes(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignTypeBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Returns one page of a site's campaign types. Paging and sorting are done entirely by the
        /// procedure, and sortBy and sortOrder are passed through as strings without checks. The
        /// collection's TotalCount carries the full match count rather than the page size.
        /// </summary>
        public CampaignTypeCollection GetCampaignTypes(int siteId, int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignTypeBySiteIdPageList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            database.AddInParameter(command, "sortBy", DbType.String, sortBy);
            database.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);
            var collection = new CampaignTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new CampaignType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            // Unboxing to int throws if the procedure leaves totalCount as NULL (DBNull). The
            // procedure must therefore always set it, even when the page is empty.
            collection.TotalCount = (int)database.GetParameterValue(command, "totalCount");
            return collection;
        }

        /// <summary>
        /// Returns the campaign types of a site that match the given vendor specific flag
        /// </summary>
        public CampaignTypeCollection GetCampaignTypesVendorSpecific(int siteId, bool vendorSpecific)
        {
            // Filters a site's campaign types by the vendor-specific flag. The result is not paged
            // and has no total count set.
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignTypeVendorSpecificBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "vendorSpecific", DbType.Boolean, vendorSpecific);
            var collection = new CampaignTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new CampaignType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Returns all campaign types of a site with no paging. Unlike the paged overload,
        /// TotalCount is not set here.
        /// </summary>
        public CampaignTypeCollection GetCampaignTypes(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignTypeBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            var collection = new CampaignTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new CampaignType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        public CampaignTypeCollection GetCampaignTypesForBulkEmailType(int bulkEmailTypeId, int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignTypeByBulkEmailTypeIdPageList");
            database.AddInParameter(command, "bulkEmailTypeId", DbType.Int32, bulkEmailTypeId);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            database.AddInParameter(command, "sortBy", DbType.String, sortBy);
            database.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            database.AddOutParameter(command, "totalCount", DbType.Int32, 4);
            var collection = new CampaignTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new CampaignType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            collection.TotalCount = (int)database.GetParameterValue(command, "totalCount");
            return collection;
        }

        /// <summary>
        /// Several bulk email type ids go to the procedure as one string parameter, and the
        /// procedure alone decides how that string is split. An empty or unmatched string simply
        /// returns an empty collection from the loop.
        /// </summary>
        public CampaignTypeCollection GetCampaignTypesByBulkEmailTypeIds(string bulkEmailTypeIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminBulkEmail_GetCampaignTypesByBulkEmailTypeIdsList");
            database.AddInParameter(command, "bulkEmailTypeIds", DbType.String, bulkEmailTypeIds);
            var collection = new CampaignTypeCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new CampaignType();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        #endregion ICampaignTypeDao
    }
}

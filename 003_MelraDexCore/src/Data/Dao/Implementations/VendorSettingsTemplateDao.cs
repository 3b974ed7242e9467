/*
 * Maps vendor settings template rows to and from entities through stored procedures, using
 * Enterprise Library's Database and the BaseDao base class. The four procedure-name overrides and
 * the two populate overrides feed the inherited operations, and the custom queries reuse
 * PopulateEntityFromReader, so every result set they read must carry the same column names. Each
 * query method creates its own Database from DatabaseFactory, builds a stored procedure command,
 * and reads rows through NullableDataReader. Three further methods return modified template ids up
 * to a batch limit, load one template's hierarchy into a sync DTO, and set the content-modified
 * flag for a string of ids.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Dto.Sync.RapidMasterDataSync;
    using MelraDex.Core.Data.Entities;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    /// <summary>
    /// Data access and persistance functionality related to the <see cref="VendorSettingsTemplate"/> entity.
    /// </summary>
    public sealed class VendorSettingsTemplateDao : BaseDao<VendorSettingsTemplate>, IVendorSettingsTemplateDao
    {
        /// <summary>
        /// Gets the insert stored procedure name.
        /// </summary>
        /// <value>The insert stored procedure.</value>
        protected override string InsertStoredProcedureName
        {
            // Overrides the BaseDao member; the base class decides when this procedure runs.
            get { return "adminProduct_AddVendorSettingsTemplate"; }
        }

        /// <summary>
        /// Gets the select stored procedure name.
        /// </summary>
        /// <value>The select stored procedure.</value>
        protected override string SelectStoredProcedureName
        {
            get { return "adminProduct_GetVendorSettingsTemplateDetail"; }
        }

        /// <summary>
        /// Gets the update stored procedure name.
        /// </summary>
        /// <value>The update stored procedure.</value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateVendorSettingsTemplate"; }
        }

        /// <summary>
        /// Gets the delete stored procedure name.
        /// </summary>
        /// <value>The delete stored procedure.</value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteVendorSettingsTemplate"; }
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, VendorSettingsTemplate entity)
        {
            // The base call adds its own parameters before the three template-specific ones; each
            // name added here must match a parameter of the insert and update procedures.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "vendorId", DbType.Int32, entity.VendorId);
            db.AddInParameter(command, "vendorSettingsTemplateName", DbType.String, entity.Name);
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, VendorSettingsTemplate entity)
        {
            // Column names are snake_case, and the detail procedure and each custom query below
            // must return all three, or the reader lookup fails.
            base.PopulateEntityFromReader(reader, entity);
            entity.VendorId = reader.GetInt32("vendor_id");
            entity.Name = reader.GetString("vendor_settings_template_name");
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        #region IVendorSettingsTemplateDao Members

        /// <summary>
        /// categoryID is sent as the string parameter categoryIds, so it may carry several ids in
        /// whatever format the procedure parses; the result is null when no row is returned.
        /// </summary>
        public VendorSettingsTemplate GetVendorSettingsTemplate(string categoryID, int vendorID)
        {
            VendorSettingsTemplate vendorSettingsTemplateEntity = null;
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminProduct_GetVendorSettingsTemplateByCategoryAndVendorIdByTopSortOrder");
            db.AddInParameter(dbCommand, "vendorId", DbType.Int32, vendorID);
            db.AddInParameter(dbCommand, "categoryIds", DbType.String, categoryID);
            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                // Each row replaces the previous entity, so with three rows the third one is
                // returned; only the last row read survives the loop.
                while (reader.Read())
                {
                    vendorSettingsTemplateEntity = new VendorSettingsTemplate();
                    PopulateEntityFromReader(reader, vendorSettingsTemplateEntity);
                }
            }

            return vendorSettingsTemplateEntity;
        }

        /// <summary>
        /// Gets the vendor settings template by vendor id, template name.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="searchName">Search name.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns></returns>
        public VendorSettingsTemplateCollection GetVendorSettingsTemplateByVendorIdTemplateNamePageList(int vendorId, string searchName, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorSettingsTemplateByVendorIdTemplateNamePageList");
            database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            database.AddInParameter(command, "vendorSettingsTemplateName", DbType.String, searchName);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            // Size 0 is passed for the Int32 output; the value is only read after the reader below
            // has been disposed.
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            var results = new VendorSettingsTemplateCollection();
            // ADO.NET fills output parameters of a reader command only once the reader is closed,
            // so the using block must end before totalCount is read.
            using (var dataReader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (dataReader.Read())
                {
                    var vendorSettingsTemplate = new VendorSettingsTemplate();
                    PopulateEntityFromReader(dataReader, vendorSettingsTemplate);
                    results.Add(vendorSettingsTemplate);
                }
            }

            // TotalCount is the full match count across all pages, not the size of this page; with
            // pageSize 10 and 25 matches, page results hold at most 10 while TotalCount is 25. A
            // DBNull output would make the int cast throw.
            results.TotalCount = (int)database.GetParameterValue(command, "totalCount");
            return results;
        }
        #endregion

        /// <summary>
        /// Gets the vendor settings template by vendor id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <returns>
        /// VendorSettingsTemplateCollection
        /// </returns>
        public VendorSettingsTemplateCollection GetVendorSettingsTemplateByVendorIdList(int vendorId)
        {
            // Returns an empty collection, never null, when the vendor has no templates.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorSettingsTemplateByVendorIdList");
            database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

            var results = new VendorSettingsTemplateCollection();
            using (var dataReader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (dataReader.Read())
                {
                    var vendorSettingsTemplate = new VendorSettingsTemplate();
                    PopulateEntityFromReader(dataReader, vendorSettingsTemplate);
                    results.Add(vendorSettingsTemplate);
                }
            }

            return results;
        }

        /// <summary>
        /// Deletes the vendor settings templates by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteVendorSettingsTemplatesBySiteId(int siteId)
        {
            // Runs the delete without reading a result, so the caller gets no count of removed
            // rows.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_DeleteVendorSettingsTemplatesBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Unlike the other calls, the parameter name here is snake_case, matching this procedure's
        /// own parameter.
        /// </summary>
        public VendorSettingTemplateSyncDto GetPopulatedVendorSettingTemplateHierarchy(int vendorSettingTemplateId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCmd = db.GetStoredProcCommand("adminVendor_GetVendorSettingsTemplateHierarchy");
            db.AddInParameter(dbCmd, "vendor_settings_template_id", DbType.Int32, vendorSettingTemplateId);

            // The DTO reads the result from the reader itself; it must take everything it needs
            // inside the using block, since the reader is disposed right after.
            VendorSettingTemplateSyncDto syncDto = new VendorSettingTemplateSyncDto();
            using (var reader = new NullableDataReader(db.ExecuteReader(dbCmd)))
            {
                syncDto.PopulateEntityFromReader(reader);
            }

            return syncDto;
        }

        /// <summary>
        /// batchSize is sent as the limit parameter, so at most that many ids come back if the
        /// procedure applies it; an empty list means no template was returned.
        /// </summary>
        public List<Int32> GetModifiedVendorSettingsTemplateIds(Int32 batchSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCmd = db.GetStoredProcCommand("adminVendor_GetModifiedVendorSettingsTemplates");
            db.AddInParameter(dbCmd, "limit", DbType.Int32, batchSize);
            List<Int32> templateIds = new List<Int32>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCmd)))
            {
                while (reader.Read())
                {
                    // Only the id column is read; each row adds one entry, in the order the
                    // procedure returns them.
                    templateIds.Add(reader.GetInt32("id"));
                }
            }

            return templateIds;
        }

        /// <summary>
        /// The ids travel as one string in whatever delimited format the procedure parses, and
        /// every listed template receives the same contentModified value.
        /// </summary>
        public void UpdateModifiedStatusOfVendorSettingsTemplates(String vendorSettingsTemplateIds, Boolean contentModified)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminVendor_UpdateVendorSettingsTemplateContentModifiedStatus");
            db.AddInParameter(cmd, "vendorSettingsTemplateIds", DbType.String, vendorSettingsTemplateIds);
            db.AddInParameter(cmd, "contentModified", DbType.Boolean, contentModified);
            db.ExecuteNonQuery(cmd);
        }
    }
}

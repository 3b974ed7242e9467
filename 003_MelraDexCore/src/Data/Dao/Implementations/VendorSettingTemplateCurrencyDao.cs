namespace MelraDex.Core.Data.Dao.Implementations
{
    using System;
    using System.Data;
    using System.Data.Common;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    /// <summary>
    /// Data access and persistance functionality related to the <see cref="VendorSettingsTemplateCurrency"/> entity.
    /// </summary>
    public sealed class VendorSettingTemplateCurrencyDao : BaseDao<VendorSettingsTemplateCurrency>, IVendorSettingsTemplateCurrencyDao
    {
        /// <summary>
        /// Gets the insert stored procedure name.
        /// </summary>
        /// <value>The insert stored procedure.</value>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddVendorSettingsTemplateCurrency"; }
        }

        /// <summary>
        /// Gets the select stored procedure name.
        /// </summary>
        /// <value>The select stored procedure.</value>
        protected override string SelectStoredProcedureName
        {
            get { return "adminProduct_GetVendorSettingsTemplateCurrencyDetail"; }
        }

        /// <summary>
        /// Gets the update stored procedure name.
        /// </summary>
        /// <value>The update stored procedure.</value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateVendorSettingsTemplateCurrency"; }
        }

        /// <summary>
        /// Gets the delete stored procedure name.
        /// </summary>
        /// <value>The delete stored procedure.</value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteVendorSettingsTemplateCurrency"; }
        }

        /// <summary>
        /// Populates the parameters from entity.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="command">The command.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, VendorSettingsTemplateCurrency entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "vendorSettingsTemplateId", DbType.Int32, entity.VendorSettingsTemplateId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "currencyId", DbType.Int32, entity.CurrencyId);
        }

        /// <summary>
        /// Populates the entity from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, VendorSettingsTemplateCurrency entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.VendorSettingsTemplateId = reader.GetInt32("vendor_settings_template_id");
            entity.Name = reader.GetString("vendor_settings_template_currency_name");
            entity.CurrencyId = reader.GetInt32("currency_id");
        }

        /// <summary>
        /// Gets the vendor settings template currency by category and vendor id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="categoryIdList">The category id list.</param>
        public VendorSettingsTemplateCurrencyCollection GetVendorSettingsTemplateCurrencyByCategoryAndVendorId(int vendorId, string categoryIdList)
        {
            var collection = new VendorSettingsTemplateCurrencyCollection();
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorSettingsTemplateCurrencyByCategoryAndVendorIdByTopSortOrder");
            database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            // This goes in as a string, the same way as in the template lookup by category and
            // supplier.
            database.AddInParameter(command, "categoryIds", DbType.String, categoryIdList);

            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new VendorSettingsTemplateCurrency();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the vendor settings template currency by template id.
        /// </summary>
        /// <param name="vendorSettingsTemplateId">The vendor settings template id.</param>
        /// <returns>
        /// VendorSettingsTemplateCurrencyCollection
        /// </returns>
        public VendorSettingsTemplateCurrencyCollection GetVendorSettingsTemplateCurrencyByVendorSettingsTemplateId(int vendorSettingsTemplateId)
        {
            var collection = new VendorSettingsTemplateCurrencyCollection();
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorSettingsTemplateCurrencyByVendorSettingsTemplateId");
            database.AddInParameter(command, "vendorSettingsTemplateId", DbType.Int32, vendorSettingsTemplateId);

            // Each row becomes its own entity, so duplicate rows from the procedure appear as
            // duplicates in the collection.
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new VendorSettingsTemplateCurrency();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Deletes the vendor settings template currencies by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteVendorSettingsTemplateCurrencyLocationBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_DeleteVendorSettingsTemplateCurrenciesBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // No row count is returned, so a site with nothing to delete looks the same to the
            // caller as a successful delete.
            database.ExecuteNonQuery(command);
        }
    }
}

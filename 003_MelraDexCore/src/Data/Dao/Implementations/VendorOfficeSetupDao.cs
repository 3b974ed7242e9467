/*
 * Maps vendor office setup rows to entities and back through stored procedures, each entity
 * carrying a vendor id, an action id, a description and a site id. The four procedure-name
 * overrides and the two populate overrides plug into the generic base DAO. Each public method
 * opens the default database from DatabaseFactory on its own, binds integer parameters and runs
 * its own procedure. Every row read is handed to PopulateEntityFromReader, so the column names
 * used there must match the result set of each procedure.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class VendorOfficeSetupDao : BaseDao<VendorOfficeSetup>, IVendorOfficeSetupDao
    {
        /// <summary>
        /// The four procedure names below are fixed strings, and each must match a stored procedure
        /// in the database; a mismatch shows up only when the call runs, not at compile time.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddVendorOfficeSetup"; }

        }
        protected override string SelectStoredProcedureName
        {
            get { return "adminProduct_GetVendorOfficeSetupDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateVendorOfficeSetup"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteVendorOfficeSetup"; }
        }

        /// <summary>
        /// The base parameters are added first, then these four. Their camelCase names must match
        /// the procedure's parameter names, which are separate from the snake_case column names
        /// read back in PopulateEntityFromReader, so renaming one side does not rename the other.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db,DbCommand command,VendorOfficeSetup entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            
            db.AddInParameter(command, "vendorId", DbType.Int32, entity.VendorId);
            db.AddInParameter(command, "actionId", DbType.Int32, entity.ActionId);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
        }

        /// <summary>
        /// Runs the base mapping first, then fills the four vendor fields from the current row. It
        /// does not advance the reader, so callers must call Read before each use.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader,VendorOfficeSetup entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.VendorId = reader.GetInt32("vendor_id");
            entity.ActionId = reader.GetInt32("action_id");
            entity.Description = reader.GetString("description");
            entity.SiteId = reader.GetInt32("site_id");
        }

        /// <summary>
        /// Deletes by site id alone through its own procedure, which is not the single-entity
        /// delete procedure named above.
        /// </summary>
        public void DeleteVendorOfficeSetupsBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_DeleteVendorOfficeSetupBySiteId");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }

        public VendorOfficeSetupCollection GetVendorOfficeSetupsByVendorIdSiteId(int vendorId, int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetVendorOfficeSetupsByVendorIdSiteIdList");

            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            VendorOfficeSetupCollection vendorOfficeSetups = new VendorOfficeSetupCollection();
            // The using block disposes the reader before the method returns, so the collection is
            // fully filled by then. A result with no rows gives an empty collection, not null.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    VendorOfficeSetup vendorOfficeSetup = new VendorOfficeSetup();
                    PopulateEntityFromReader(reader, vendorOfficeSetup);

                    vendorOfficeSetups.Add(vendorOfficeSetup);
                }
            }

            return vendorOfficeSetups;
        }

        /// <summary>
        /// Same read loop as the vendor lookup above, but filtered by action id together with site
        /// id.
        /// </summary>
        public VendorOfficeSetupCollection GetVendorOfficeSetupsByActionIdSiteId(int actionId, int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetVendorOfficeSetupsByActionIdSiteIdList");

            db.AddInParameter(command, "actionId", DbType.Int32, actionId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            VendorOfficeSetupCollection vendorOfficeSetups = new VendorOfficeSetupCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    VendorOfficeSetup vendorOfficeSetup = new VendorOfficeSetup();
                    PopulateEntityFromReader(reader, vendorOfficeSetup);

                    vendorOfficeSetups.Add(vendorOfficeSetup);
                }
            }

            return vendorOfficeSetups;
        }

        public VendorOfficeSetup GetVendorOfficeSetupByVendorIdActionIdSiteId(int vendorId, int actionId, int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_GetVendorOfficeSetupsByVendorIdActionIdSiteIdList");

            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "actionId", DbType.Int32, actionId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            VendorOfficeSetup vendorOfficeSetup = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is mapped. If the procedure returns several rows the rest are
                // ignored, and if it returns none the result stays null.
                if(reader.Read())
                {
                    vendorOfficeSetup = new VendorOfficeSetup();
                    PopulateEntityFromReader(reader, vendorOfficeSetup);
                }
            }

            return vendorOfficeSetup;
        }
    }
}

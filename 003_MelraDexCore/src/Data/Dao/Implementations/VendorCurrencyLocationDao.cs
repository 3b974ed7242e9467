/*
 * Maps which currency a vendor uses for a location, identified by a location type and a location
 * id, to and from the database through stored procedures. Besides the base operations, it lists
 * one vendor's rows and deletes rows by site. Two methods deal with a content-modified state. One
 * fetches modified rows, passing a batch size as the procedure's limit. The other sets the flag
 * for ids given as a single string.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class VendorCurrencyLocationDao : BaseDao<VendorCurrencyLocation>, IVendorCurrencyLocationDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddVendorCurrencyLocation"; }
        }

        protected override  string SelectStoredProcedureName
        {
            get { return "adminProduct_GetVendorCurrencyLocationDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateVendorCurrencyLocation"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteVendorCurrencyLocation"; }
        }

        /// <summary>
        /// LocationType is sent as its underlying int, so an enum member with value 2 goes out as
        /// 2.
        /// </summary>
        protected override void  PopulateParametersFromEntity(Database db, DbCommand command, VendorCurrencyLocation entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "vendorId", DbType.Int32, entity.VendorId);
            db.AddInParameter(command, "currencyId", DbType.Int32, entity.CurrencyId);
            db.AddInParameter(command, "locationTypeId", DbType.Int32, (int)entity.LocationType);
            db.AddInParameter(command, "locationId", DbType.Int32, entity.LocationId);
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, VendorCurrencyLocation entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.VendorId = reader.GetInt32("vendor_id");
            entity.CurrencyId = reader.GetInt32("currency_id");
            // The cast performs no check, so an int with no matching LocationType member still
            // yields that numeric value rather than throwing.
            entity.LocationType = (LocationType)reader.GetInt32("location_type_id");
            entity.LocationId = reader.GetInt32("location_id");
        }

        /// <summary>
        /// Returns every row the procedure yields for the vendor, or an empty collection when there
        /// are none.
        /// </summary>
        public VendorCurrencyLocationCollection GetVendorCurrencyLocationsByVendorId(int vendorId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetVendorCurrencyLocationsByVendorId");
            database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

            VendorCurrencyLocationCollection entities = new VendorCurrencyLocationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    VendorCurrencyLocation entity = new VendorCurrencyLocation();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }

        /// <summary>
        /// For admin saving.
        /// </summary>
        public void DeleteVendorCurrencyLocationBySiteId(int siteId)
        {
            // Takes a site id, not a vendor id; which rows go is chosen by the procedure.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_DeleteVendorCurrencyLocationsBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// batchSize is sent as the procedure's limit parameter. The collection holds whatever rows
        /// come back and is empty if none do.
        /// </summary>
        public VendorCurrencyLocationCollection GetUpdatedVendorCurrencyLocations(int batchSize)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminVendor_GetModifiedVendorCurrencyLocations");
            database.AddInParameter(command, "limit", DbType.Int32, batchSize);
            VendorCurrencyLocationCollection entities = new VendorCurrencyLocationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    VendorCurrencyLocation entity = new VendorCurrencyLocation();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }

        /// <summary>
        /// All ids travel as one string parameter, so the caller must build it in the format the
        /// procedure parses. contentModified is the true or false value to write.
        /// </summary>
        public void UpdateModifiedStatusOfVendorCurrencyLocations(string vendorCurrencyLocationIds, bool contentModified)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminVendor_UpdateVendorCurrencyLocationContentModifiedStatus");
            database.AddInParameter(command, "vendorCurrencyLocationIds", DbType.String, vendorCurrencyLocationIds);
            database.AddInParameter(command, "contentModified", DbType.Boolean, contentModified);
            database.ExecuteNonQuery(command);
        }
    }
}

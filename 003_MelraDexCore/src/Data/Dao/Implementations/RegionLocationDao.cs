/*
 * Maintains the links between regions and locations, with each RegionLocation holding one region
 * id and one location id. BaseDao<RegionLocation> handles single links through the procedure names
 * and Populate methods here. The public methods list the links of one region and delete links in
 * bulk, either by region or by site. Each method opens the default database and runs one
 * procedure.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System;
    using System.Data;
    using System.Data.Common;
    using Entities;
    using Collections;
    using Interfaces;

    using Microsoft.Practices.EnterpriseLibrary.Data;

    public sealed class RegionLocationDao : BaseDao<RegionLocation>, IRegionLocationDao
    {
        #region U3/4 Stored procedures 

        /// <summary>
        /// Fixed procedure names the base class uses for single-link delete, insert, update and
        /// select.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminRegion_DeleteRegionLocation"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminRegion_AddRegionLocation"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminRegion_UpdateRegionLocation"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminRegion_GetRegionLocationDetail"; }
        }

        #endregion

        /// <summary>
        /// Adds region_id and location_id to the base mapping. Both are read as plain Int32, so
        /// every procedure whose rows pass through here must return both columns.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, RegionLocation entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.RegionId = reader.GetInt32("region_id");
            entity.LocationId = reader.GetInt32("location_id");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, RegionLocation entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "regionId", DbType.Int32, entity.RegionId);
            db.AddInParameter(command, "locationId", DbType.Int32, entity.LocationId);
        }

        /// <summary>
        /// Returns every link for one region, one RegionLocation per row, in the order the
        /// procedure yields them.
        /// </summary>
        public RegionLocationCollection GetRegionLocationCollectionByRegionId(int regionId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("AdminRegions_GetRegionLocationsByRegionId");
            database.AddInParameter(command, "regionId", DbType.Int32, regionId);

            RegionLocationCollection regionCollection = new RegionLocationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RegionLocation region = new RegionLocation();
                    PopulateEntityFromReader(reader, region);
                    regionCollection.Add(region);
                }
            }
            return regionCollection;
        }

        /// <summary>
        /// Removes the links of one region in a single call and returns nothing.
        /// DeleteRegionLocationsBySiteId does the same across a whole site.
        /// </summary>
        public void DeleteRegionLocationsForRegion(int regionId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRegion_DeleteRegionLocationByRegionId");
            database.AddInParameter(command, "regionId", DbType.Int32, regionId);
            database.ExecuteNonQuery(command);
        }

        public void DeleteRegionLocationsBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRegion_DeleteRegionLocationsBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }
    }
}

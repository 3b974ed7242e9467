/*
 * Maps regions between the database and Region objects through stored procedures on the default
 * Enterprise Library database. The procedure-name overrides and the two Populate methods serve
 * BaseDao<Region> for single-row work. Every public read method runs one procedure, turns each row
 * into a Region through PopulateEntityFromReader and collects the results in a RegionCollection,
 * so every listing procedure must return the same column set. The two sorted, paged lists also
 * read a totalCount output parameter into the collection. Two further methods fetch regions up to
 * a limit and set a content-modified status from an id list.
 */
using System;
using System.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
    using Entities;
    using Collections;
    using Interfaces;

    using System.Data.Common;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    public sealed class RegionDao : BaseDao<Region>, IRegionDao
    {
        #region U3/4 Stored procedures

        /// <summary>
        /// Fixed names of the delete, insert, update and select procedures the base class runs for
        /// a single Region.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminRegion_DeleteRegion"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminRegion_AddRegion"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminRegion_UpdateRegion"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminRegion_GetRegionDetail"; }
        }

        #endregion

        /// <summary>
        /// After the base mapping, copies site, name, type, the four 64-bit flags and description.
        /// type is stored as an integer and cast straight to RegionType. A C# enum cast does not
        /// check the value, so an integer with no matching member still yields a RegionType holding
        /// that number.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Region entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetNullableInt32("site_id");
            entity.Name = reader.GetString("name");
            entity.Type = (RegionType)reader.GetInt32("type");
            entity.Flag1 = reader.GetInt64("flag1");
            entity.Flag2 = reader.GetInt64("flag2");
            entity.Flag3 = reader.GetInt64("flag3");
            entity.Flag4 = reader.GetInt64("flag4");
            entity.Description = reader.GetString("description");
        }

        /// <summary>
        /// Writes the same fields back as parameters for insert and update. Type is cast back to
        /// int, so a value read by PopulateEntityFromReader round-trips unchanged, and the flags
        /// keep their full Int64 width.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Region entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "siteId", DbType.String, entity.SiteId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "type", DbType.Int32, (int)entity.Type);
            db.AddInParameter(command, "flag1", DbType.Int64, entity.Flag1);
            db.AddInParameter(command, "flag2", DbType.Int64, entity.Flag2);
            db.AddInParameter(command, "flag3", DbType.Int64, entity.Flag3);
            db.AddInParameter(command, "flag4", DbType.Int64, entity.Flag4);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
        }

        /// <summary>
        /// Lists the regions of one site through a public-platform procedure.
        /// GetAllRegionsForSite(int) builds the same kind of list through a separate admin
        /// procedure.
        /// </summary>
        public RegionCollection GetRegionCollectionBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetRegionBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            RegionCollection regionCollection = new RegionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Region region = new Region();
                    PopulateEntityFromReader(reader,region);
                    regionCollection.Add(region);
                }
            }
            return regionCollection;
        }

        /// <summary>
        /// Returns every row the procedure yields, with no site filter and no paging.
        /// </summary>
        public RegionCollection GetAllRegions()
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetRegionsList");

            RegionCollection regionCollection = new RegionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Region region = new Region();
                    PopulateEntityFromReader(reader, region);
                    regionCollection.Add(region);
                }
            }
            return regionCollection;
        }

        /// <summary>
        /// Passes the paging and sort choices through unchanged. sortBy and sortOrder are sent as
        /// plain strings, so the procedure decides which columns and directions it accepts.
        /// totalCount comes back as an output parameter holding the full number of matches, not
        /// just this page.
        /// </summary>
        public RegionCollection GetRegionsList(int siteId, int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetRegionBySiteIdWithSorting");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            database.AddInParameter(command, "sortBy", DbType.String, sortBy);
            database.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            database.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            RegionCollection regionCollection = new RegionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Region region = new Region();
                    PopulateEntityFromReader(reader, region);
                    regionCollection.Add(region);
                }
            }
            // Read only after the using block has closed the reader, because providers such as
            // SqlClient fill output parameters only once the reader is closed. The (int) cast
            // throws if the procedure leaves totalCount null.
            regionCollection.TotalCount = (int)database.GetParameterValue(command, "totalCount");
            return regionCollection;
        }

        /// <summary>
        /// Deletes the regions of a site in one call. RegionLocationDao has a matching delete by
        /// site for the region-location links.
        /// </summary>
        public void DeleteRegionsBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRegion_DeleteRegionsBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Admin counterpart of GetRegionsList: it takes the same parameters, runs a different
        /// procedure and reads the total back the same way after the reader closes.
        /// </summary>
        public RegionCollection GetAllRegionsForSite(int siteId, int pageSize, int pageIndex, string sortBy,
            string sortOrder)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRegion_GetRegionForSitePagedList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            database.AddInParameter(command, "sortBy", DbType.String, sortBy);
            database.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            database.AddOutParameter(command, "totalCount", DbType.Int32, 4);
            RegionCollection regionCollection = new RegionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Region region = new Region();
                    PopulateEntityFromReader(reader, region);
                    regionCollection.Add(region);
                }
            }
            regionCollection.TotalCount = (int)database.GetParameterValue(command, "totalCount");
            return regionCollection;
        }

        public RegionCollection GetAllRegionsForSite(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRegion_GetRegionForSiteList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            RegionCollection regionCollection = new RegionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Region region = new Region();
                    PopulateEntityFromReader(reader, region);
                    regionCollection.Add(region);
                }
            }
            return regionCollection;
        }

        /// <summary>
        /// Runs a parameterless procedure and maps only its first row. Unlike
        /// PublicUserProfileDao.GetProfile, a missing row returns a new, unpopulated Region rather
        /// than null, so callers cannot test for null to detect it.
        /// </summary>
        public Region GetDefaultRegion()
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRegion_GetDefaultRegionDetail");
            Region entity = new Region();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    PopulateEntityFromReader(reader,entity);
                }
            }
            return entity;
        }

        /// <summary>
        /// Both arguments are nullable and are passed as they are. The date goes to the procedure's
        /// lastRunDate parameter.
        /// </summary>
        public RegionCollection GetRegionsBySiteIdAndModifiedDate(int? siteId, DateTime? modifiedDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetRegionsBySiteIdModifiedDate");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "lastRunDate", DbType.DateTime, modifiedDate);

            RegionCollection regionCollection = new RegionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Region region = new Region();
                    PopulateEntityFromReader(reader,region);
                    regionCollection.Add(region);
                }
            }
            return regionCollection;
        }

        /// <summary>
        /// regionIdList is one string holding several ids, parsed by the procedure. Regions come
        /// back in whatever order the procedure returns them.
        /// </summary>
        public RegionCollection GetRegionsByIDList(string regionIdList)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_GetRegionsByIdList");
            database.AddInParameter(command, "regionIds", DbType.String, regionIdList);

            RegionCollection regionCollection = new RegionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Region region = new Region();
                    PopulateEntityFromReader(reader,region);
                    regionCollection.Add(region);
                }
            }
            return regionCollection;
        }

        /// <summary>
        /// Fetches regions through the modified-regions procedure, passing limit unchanged.
        /// </summary>
        public RegionCollection GetUpdatedRegions(int limit)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRegion_GetModifiedRegions");
            database.AddInParameter(command, "limit", DbType.Int32, limit);

            RegionCollection regionCollection = new RegionCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Region region = new Region();
                    PopulateEntityFromReader(reader,region);
                    regionCollection.Add(region);
                }
            }
            return regionCollection;
        }

        /// <summary>
        /// Sets contentModified for the regions listed in regionIds in one call. The id string is a
        /// single parameter, in the same form that GetRegionsByIDList sends.
        /// </summary>
        public void UpdateModifiedStatusOfRegions(string regionIds, bool contentModified)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRegion_UpdateRegionContentModifiedStatus");
            database.AddInParameter(command, "regionIds", DbType.String, regionIds);
            database.AddInParameter(command, "contentModified", DbType.Boolean, contentModified);
            database.ExecuteNonQuery(command);
        }
    }
}

/*
 * Maps country rows from stored procedures to Country entities and back. BaseDao<Country> drives
 * the generic select and update, using the procedure names and the two Populate methods overridden
 * here. Each public method opens the default Database, runs one stored procedure and passes every
 * row read through PopulateEntityFromReader into a fresh Country. No insert or delete procedure
 * name is supplied, and the class carries the CachingInterceptor attribute.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// The Interceptor attribute attaches CachingInterceptor to this DAO; what that interceptor
    /// does with the calls is decided in that class, not here.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class CountryDao : BaseDao<Country>, ICountryDao
    {
        #region IDao properties

        protected override string InsertStoredProcedureName
        {
            // No insert procedure is named for countries; reading this property throws
            // NotImplementedException, so any base path that asks for it fails at call time.
            get { throw new NotImplementedException(); }
        }

        protected override string SelectStoredProcedureName
        {
            // The base class uses this procedure to load one country, so its result columns must
            // match the names read in PopulateEntityFromReader.
            get { return "publicPlatform_GetCountryDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            // The update procedure receives the parameters added in PopulateParametersFromEntity,
            // so it must accept countryName, isoCode, flag1 to flag4 and cultureName, plus
            // whatever the base adds.
            get { return "adminPlatform_UpdateCountry"; }
        }

        protected override string DeleteStoredProcedureName
        {
            // Deleting has no procedure name either; reading this property throws
            // NotImplementedException in the same way as the insert name.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The base select and every list or lookup method below share this method, so each
        /// procedure they call must return all seven columns read here.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Country entity)
        {
            // The base implementation reads its columns first. The country columns follow and are
            // looked up by name rather than position, so column order in the result set does not
            // matter.
            base.PopulateEntityFromReader(reader, entity);
            entity.Name = reader.GetString("country_name");
            entity.IsoCode = reader.GetString("iso_code");
            // The four flag columns are read as 64-bit integers and stored unchanged on the
            // entity.
            entity.Flag1 = reader.GetInt64("flag1");
            entity.Flag2 = reader.GetInt64("flag2");
            entity.Flag3 = reader.GetInt64("flag3");
            entity.Flag4 = reader.GetInt64("flag4");
            entity.CultureName = reader.GetString("culture_name");
        }

        /// <summary>
        /// Parameter names and types here mirror the columns read in PopulateEntityFromReader, so a
        /// new Country field needs an entry in both methods.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Country entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "countryName", DbType.String, entity.Name);
            db.AddInParameter(command, "isoCode", DbType.String, entity.IsoCode);
            db.AddInParameter(command, "flag1", DbType.Int64, entity.Flag1);
            db.AddInParameter(command, "flag2", DbType.Int64, entity.Flag2);
            db.AddInParameter(command, "flag3", DbType.Int64, entity.Flag3);
            db.AddInParameter(command, "flag4", DbType.Int64, entity.Flag4);
            db.AddInParameter(command, "cultureName", DbType.String, entity.CultureName);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns every row of the full country list procedure; an empty result gives an empty
        /// collection, not null.
        /// </summary>
        public CountryCollection GetCountryCollection()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand selectCommand = db.GetStoredProcCommand("publicPlatform_GetCountryList");

            CountryCollection coll = new CountryCollection();
            // The using block disposes the reader wrapper both when the loop ends and when a row
            // fails to map.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(selectCommand)))
            {
                while (reader.Read())
                {
                    Country item = new Country();
                    PopulateEntityFromReader(reader, item);
                    coll.Add(item);
                }
            }
            return coll;
        }

        /// <summary>
        /// countryIds goes to the procedure as a single string; the procedure decides how the ids
        /// are separated and matched.
        /// </summary>
        public CountryCollection GetCountryCollection(string countryIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand selectCommand = db.GetStoredProcCommand("publicPlatform_GetCountryListByIds");
            db.AddInParameter(selectCommand, "countryIds", DbType.String, countryIds);

            CountryCollection coll = new CountryCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(selectCommand)))
            {
                while (reader.Read())
                {
                    Country item = new Country();
                    PopulateEntityFromReader(reader, item);
                    coll.Add(item);
                }
            }
            return coll;
        }

        /// <summary>
        /// Uses the same row-by-row mapping as the full list, but against the enabled-only
        /// procedure.
        /// </summary>
        public CountryCollection GetEnabledCountryCollection()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand selectCommand = db.GetStoredProcCommand("adminPlatform_GetEnabledCountryList");

            CountryCollection coll = new CountryCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(selectCommand)))
            {
                while (reader.Read())
                {
                    Country item = new Country();
                    PopulateEntityFromReader(reader, item);
                    coll.Add(item);
                }
            }
            return coll;
        }

        /// <summary>
        /// The loop overwrites item for every returned row, so with several matches the last row
        /// read is returned, and with none the result is null.
        /// </summary>
        public Country GetCountryLikeCountryName(string countryName)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminCountry_GetCountryLikeCountryName");

            db.AddInParameter(command, "name", DbType.String, countryName);
            Country item = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    item = new Country();
                    PopulateEntityFromReader(reader, item);
                }
            }
            return item;
        }

        /// <summary>
        /// Reads at most the first row and returns null when no country has that ISO code.
        /// </summary>
        public Country GetCountryByIsoCode(string isoCode)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminCountry_GetCountryByIsoCodeDetail");

            db.AddInParameter(command, "isoCode", DbType.String, isoCode);

            Country item = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {

                if (reader.Read())
                {
                    item = new Country();
                    PopulateEntityFromReader(reader, item);
                }

            }
            return item;
        }

        /// <summary>
        /// regionId is sent as Int32, and the rows are mapped into a new collection that is empty
        /// when the region has no countries.
        /// </summary>
        public CountryCollection GetCountries(int regionId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicLocation_GetCountryByRegionIdList");

            db.AddInParameter(command, "regionId", DbType.Int32, regionId);
            CountryCollection coll = new CountryCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Country item = new Country();
                    PopulateEntityFromReader(reader, item);
                    coll.Add(item);
                }
            }
            return coll;
        }

        /// <summary>
        /// limit is passed straight to the procedure, which decides how it bounds the rows
        /// returned.
        /// </summary>
        public CountryCollection GetUpdatedCountries(int limit)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminCountry_GetModifiedCountries");

            db.AddInParameter(command, "limit", DbType.Int32, limit);

            CountryCollection coll = new CountryCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Country item = new Country();
                    PopulateEntityFromReader(reader, item);
                    coll.Add(item);
                }
            }
            return coll;
        }

        /// <summary>
        /// Runs as a non-query and returns nothing. contentModified is applied to the ids in
        /// countryIds, a single string handed to the procedure as it is.
        /// </summary>
        public void UpdateModifiedStatusOfCounties(string countryIds, bool contentModified)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminCountry_UpdateCountryContentModifiedStatus");

            db.AddInParameter(command, "countryIds", DbType.String, countryIds);
            db.AddInParameter(command, "contentModified", DbType.Boolean, contentModified);

            db.ExecuteNonQuery(command);
        }

        #endregion
    }
}

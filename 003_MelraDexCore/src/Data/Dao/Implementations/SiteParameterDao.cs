/*
 * Stores per-site parameter values, each tied to a site id and a ParameterType, through the base
 * DAO's procedures named by the overrides. The type is an enum on the entity and an integer in the
 * database, so it is passed as Int32 on the way out and cast back on the way in. Beyond single
 * records, the class lists all parameters of a site, fetches one parameter by site and type, and
 * deletes every parameter of a site in one call.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class SiteParameterDao : BaseDao<SiteParameter>, ISiteParameterDao
    {
        #region Fields and Proporties
        #region StoredProcedures

        /// <summary>
        /// Each of these names must match a stored procedure in the database; the base class
        /// consumes them, and this class does not call them itself.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddSiteParameter"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetSiteParameterDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateSiteParameter"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteSiteParameter"; }
        }

        #endregion StoredProcedures

        #endregion Fields and Proporties

        #region Fill
        #region PopulateParametersFromEntity

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, SiteParameter entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            // The enum is passed with DbType.Int32, so the procedure receives its underlying
            // integer, which is the value the cast in PopulateEntityFromReader turns back into a
            // ParameterType.
            db.AddInParameter(command, "parameterTypeId", DbType.Int32, entity.ParameterType);
            db.AddInParameter(command, "siteParameterValue", DbType.String, entity.ParameterValue);
        }
        #endregion PopulateParametersFromEntity

        #region PopulateEntityFromReader
        protected override void PopulateEntityFromReader(NullableDataReader reader, SiteParameter entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetInt32("site_id");
            // An enum cast accepts any integer, so a stored id with no matching ParameterType
            // member still loads and keeps that raw number.
            entity.ParameterType = (ParameterType)reader.GetInt32("parameter_type_id");
            entity.ParameterValue = reader.GetString("site_parameter_value");
        }
        #endregion PopulateEntityFromReader
        #endregion Fill

        #region cusom methods
        /// <summary>
        /// Returns an empty collection when the site has no parameters or the id matches no site.
        /// </summary>
        public SiteParameterCollection GetSiteParametersBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetSiteParameterBySiteIdList");
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            SiteParameterCollection col = new SiteParameterCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    SiteParameter item = new SiteParameter();
                    PopulateEntityFromReader(reader, item);
                    col.Add(item);
                }
            }

            return col;
        }

        /// <summary>
        /// Returns null when no row matches, so callers must check the result; if the procedure
        /// returns several rows, only the first is read.
        /// </summary>
        public SiteParameter GetSiteParameter(int siteId, ParameterType type)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetSiteParameterBySiteIdParameterType");
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            // Cast explicitly, so a ParameterType member with value 3 is sent as 3.
            db.AddInParameter(dbCommand, "parameterTypeId", DbType.Int32, (int)type);
            SiteParameter item = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                if (reader.Read())
                {
                    item = new SiteParameter();
                    PopulateEntityFromReader(reader, item);
                }
            }

            return item;
        }

        /// <summary>
        /// Removes all parameters of the site with one non-query; the affected row count is
        /// discarded, so a site that has no parameters completes the same way.
        /// </summary>
        public void DeleteSiteParameters(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminProduct_DeleteSiteParameterBySiteIdList");
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(dbCommand);
        }
        #endregion cusom methods
    }
}

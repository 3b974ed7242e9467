/*
 * Records page views by IP address and queries them in bulk. Single-row insert, select, update and
 * delete go through BaseDao<SpiderPageView> with the procedure names and Populate methods here.
 * The two public methods add a count query over a time window with a threshold and a purge of
 * views by time. Each opens the default Database and runs one procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class SpiderPageViewsDao : BaseDao<SpiderPageView>, ISpiderPageViewDao
    {
        #region BaseDao properties
        
        protected override string InsertStoredProcedureName
        {
            get { return "adminSpider_AddSpiderPageViews"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminSpider_GetSpiderPageViewsDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminSpider_UpdateSpiderPageViews"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminSpider_DeleteSpiderPageViews"; }
        }
        /// <summary>
        /// Reads the address both as text and as a 64-bit numeric form. Both values are stored on
        /// the entity and both are written back as parameters.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, SpiderPageView entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.IPAddress = reader.GetString("ip_address");
            entity.IPNumeric = reader.GetInt64("ip_numeric");
            entity.Timestamp = reader.GetDateTime("timestamp");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, SpiderPageView entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "@ipAddress", DbType.String, entity.IPAddress);
            db.AddInParameter(command, "@ipNumeric", DbType.Int64, entity.IPNumeric);
            db.AddInParameter(command, "@timeStamp", DbType.DateTime, entity.Timestamp);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds a map from IP address to view count from whatever rows the procedure returns for
        /// the given time and threshold. The filtering happens inside the procedure, and no rows
        /// give an empty dictionary.
        /// </summary>
        public Dictionary<string, int> GetSpiderViewsBySliderWindowAndThreshold(DateTime timeInterval, int pageViewThreshold)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpider_GetSpiderPageViewsByTimeIntervalAndThreshold");

            db.AddInParameter(command, "@timeInterval", DbType.DateTime, timeInterval);
            db.AddInParameter(command, "@threshold", DbType.Int32, pageViewThreshold);
            Dictionary<string, int> result = new Dictionary<string, int>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    // Dictionary.Add throws ArgumentException if the procedure returns the same
                    // ip_address twice, so the procedure must return one row per address.
                    result.Add(reader.GetString("ip_address"), reader.GetInt32("count"));
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes page views by the given expiration time in a single non-query; the comparison
        /// with each row's timestamp is made inside the procedure.
        /// </summary>
        public void DeleteSpiderPageViewsByDateTime(DateTime expirationTime)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpider_DeleteSpiderPageViewsByDateTime");

            db.AddInParameter(command, "@expirationDateTime", DbType.DateTime, expirationTime);
            db.ExecuteNonQuery(command);
        }
        
        #endregion
    }
}

/*
 * Maps one-time schedule rows between the database and OnetimeSchedule entities through stored
 * procedures. The four procedure-name properties give the inherited BaseDao operations their
 * insert, update, delete and select procedures. The two Populate overrides translate between
 * reader columns, entity properties and command parameters. The extra methods work by schedule id
 * or by site id. Each creates the configured default Database, builds a stored-procedure command
 * and binds one integer parameter, then either executes the command or reads at most one row.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;


using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class OnetimeScheduleDao : BaseDao<OnetimeSchedule>, IOnetimeScheduleDao, IDao<OnetimeSchedule>
    {
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminScheduler_DeleteOnetimeSchedule";
            }
        }

        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminScheduler_AddOnetimeSchedule";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminScheduler_UpdateOnetimeSchedule";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "adminScheduler_GetOnetimeScheduleDetail";
            }
        }

        /// <summary>
        /// Runs the base mapping first so any shared columns are filled, then copies schedule_id
        /// and date_time into the entity; both columns must be present in every result set this
        /// method maps.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, OnetimeSchedule entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ScheduleId = reader.GetInt32("schedule_id");
            entity.DateTime = reader.GetDateTime("date_time");
        }

        /// <summary>
        /// Adds scheduleId and dateTime after the base parameters; these names must match the
        /// parameters declared by the insert and update procedures named above.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, OnetimeSchedule entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "scheduleId", DbType.Int32, entity.ScheduleId);
            db.AddInParameter(command, "dateTime", DbType.DateTime, entity.DateTime);
        }

        /// <summary>
        /// Removes schedules keyed by schedule id through its own procedure rather than the one
        /// named by DeleteStoredProcedureName.
        /// </summary>
        public void DeleteOnetimeSchedule(int scheduleId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminScheduler_DeleteOnetimeScheduleByScheduleId");

            database.AddInParameter(dbCommand, "scheduleId", DbType.Int32, scheduleId);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns null when the procedure yields no row; if it yields several, only the first is
        /// mapped and the rest are discarded when the using block disposes the reader.
        /// </summary>
        public OnetimeSchedule GetOnetimeSchedule(int scheduleId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminScheduler_GetOnetimeScheduleByScheduleIdDetail");

            database.AddInParameter(dbCommand, "scheduleId", DbType.Int32, scheduleId);
            OnetimeSchedule entity = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                if (reader.Read())
                {
                    entity = new OnetimeSchedule();
                    this.PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Deletes the schedules the procedure links to siteId; nothing is returned, so a site with
        /// no schedules gives no signal to the caller.
        /// </summary>
        public void DeleteOnetimeScheduleBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminScheduler_DeleteOnetimeScheduleBySiteIdList");

            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(dbCommand);
        }
    }
}

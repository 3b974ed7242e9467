/*
 * Persists monthly schedule rows, each holding a schedule id, day, time, start and end dates, and
 * a recurrence interval. The name properties return the scheduler procedures for single-row
 * insert, update, detail and delete. The mapping pair converts these six fields between rows and
 * parameters. The other methods look up or delete by schedule id and delete all monthly schedules
 * of a site. Unlike the module DAOs, this class carries no Interceptor attribute and is not
 * sealed.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using System.Data.Common;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class MonthlyScheduleDao : BaseDao<MonthlySchedule>, IMonthlyScheduleDao
    {
        protected override string DeleteStoredProcedureName
        {
            get { return "adminScheduler_DeleteMonthlySchedule"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminScheduler_AddMonthlySchedule"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminScheduler_UpdateMonthlySchedule"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminScheduler_GetMonthlyScheduleDetail"; }
        }

        protected override void PopulateEntityFromReader(
            NullableDataReader reader,
            MonthlySchedule entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            // All six columns use non-nullable getters, so Time, StartDate and EndDate hold plain
            // DateTime values, and time is read as a full DateTime rather than a separate time
            // type.
            entity.ScheduleId = reader.GetInt32("schedule_id");
            entity.Day = reader.GetInt32("day");
            entity.Time = reader.GetDateTime("time");
            entity.StartDate = reader.GetDateTime("start_date");
            entity.EndDate = reader.GetDateTime("end_date");
            entity.RecurrenceInterval = reader.GetInt32("recurrence_interval");
        }

        protected override void PopulateParametersFromEntity(
            Database db,
            DbCommand command,
            MonthlySchedule entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "scheduleId", DbType.Int32, entity.ScheduleId);
            db.AddInParameter(command, "day", DbType.Int32, entity.Day);
            db.AddInParameter(command, "time", DbType.DateTime, entity.Time);
            db.AddInParameter(command, "startDate", DbType.DateTime, entity.StartDate);
            db.AddInParameter(command, "endDate", DbType.DateTime, entity.EndDate);
            db.AddInParameter(command, "recurrenceInterval", DbType.Int32, entity.RecurrenceInterval);
        }

       
        /// <summary>
        /// Deletes by the owning schedule id through its own procedure, which is separate from the
        /// one DeleteStoredProcedureName returns.
        /// </summary>
        public void DeleteMonthlySchedule(int scheduleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminScheduler_DeleteMonthlyScheduleByScheduleId");
            database.AddInParameter(command, "scheduleId", DbType.Int32, scheduleId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Maps the first matching row into a new MonthlySchedule, or returns null when there is
        /// none. The empty object initializer adds nothing to the constructor call.
        /// </summary>
        public MonthlySchedule GetMonthlySchedule(int scheduleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminScheduler_GetMonthlyScheduleByScheduleIdDetail");
            database.AddInParameter(command, "scheduleId", DbType.Int32, scheduleId);

            MonthlySchedule monthlySchedule = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    monthlySchedule = new MonthlySchedule { };
                    this.PopulateEntityFromReader(reader, monthlySchedule);
                }
            }

            return monthlySchedule;
        }

        /// <summary>
        /// Removes every monthly schedule of a site in one ExecuteNonQuery call and discards the
        /// affected row count.
        /// </summary>
        public void DeleteMonthlyScheduleBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminScheduler_DeleteMonthlyScheduleBySiteIdList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

    }
}

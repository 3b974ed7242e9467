/*
 * Stores and loads weekly recurring schedules through stored procedures, each row carrying a
 * schedule id, a weekday, a time, start and end dates and a recurrence interval. The
 * procedure-name overrides and the two populate overrides serve the generic base DAO. The extra
 * methods look up or delete by schedule id, or delete by site id, and each opens the default
 * database on its own.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// DAO class for the Weekly Schedule
    /// </summary>
    public class WeeklyScheduleDao : BaseDao<WeeklySchedule>, IWeeklyScheduleDao
    {
        protected override string DeleteStoredProcedureName
        {
            get { return "adminScheduler_DeleteWeeklySchedule"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminScheduler_AddWeeklySchedule"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminScheduler_UpdateWeeklySchedule"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminScheduler_GetWeeklyScheduleDetail"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader,WeeklySchedule entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.ScheduleId = reader.GetInt32("schedule_id");
            // The weekday is stored as the integer value of DayOfWeek, where Sunday is 0 and
            // Saturday is 6, so a stored 3 reads back as Wednesday. The cast does not check the
            // range, so a stored 9 would become an undefined DayOfWeek value.
            entity.Weekday = (DayOfWeek)reader.GetInt32("weekday");
            entity.Time = reader.GetDateTime("time");
            entity.StartDate = reader.GetDateTime("start_date");
            entity.EndDate = reader.GetDateTime("end_date");
            entity.RecurrenceInterval = reader.GetInt32("recurrence_interval");
        }

        protected override void  PopulateParametersFromEntity(Database db,DbCommand command,WeeklySchedule entity)
        {
            base.PopulateParametersFromEntity(db,command, entity);
 
            db.AddInParameter(command, "scheduleId", DbType.Int32, entity.ScheduleId);
            // Written back as the same integer, so Wednesday goes out as 3. The parameter is
            // spelled weekDay, while the column read above is weekday.
            db.AddInParameter(command, "weekDay", DbType.Int32, (int)entity.Weekday);
            db.AddInParameter(command, "time", DbType.DateTime, entity.Time);
            db.AddInParameter(command, "startDate", DbType.DateTime, entity.StartDate);
            db.AddInParameter(command, "endDate", DbType.DateTime, entity.EndDate);
            db.AddInParameter(command, "recurrenceInterval", DbType.Int32, entity.RecurrenceInterval);
        }

        /// <summary>
        /// Deletes by the schedule id passed in, through a different procedure from the base delete
        /// name above.
        /// </summary>
        public void DeleteWeeklySchedule(int scheduleId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_DeleteWeeklyScheduleByScheduleId");

            db.AddInParameter(command, "scheduleId", DbType.Int32, scheduleId);
            db.ExecuteNonQuery(command);
        }

        public WeeklySchedule GetWeeklySchedule(int scheduleId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_GetWeeklyScheduleByScheduleIdList");

            db.AddInParameter(command, "scheduleId", DbType.Int32, scheduleId);

            WeeklySchedule weeklySchedule = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is mapped, and if the procedure returns no row the method
                // returns null.
                if (reader.Read())
                {
                    weeklySchedule = new WeeklySchedule();

                    PopulateEntityFromReader(reader, weeklySchedule);        
                }
            }

            return weeklySchedule;
        }

        /// <summary>
        /// Takes a site id, not a schedule id, and passes it as siteId, so it targets schedules by
        /// site rather than one schedule. A schedule id passed here by mistake would be read as a
        /// site id.
        /// </summary>
        public void DeleteWeeklySchedules(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_DeleteWeeklyScheduleBySiteIdList");

            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }
    }
}

/*
 * Maps Schedule entities to and from stored procedure calls. The four name properties supply the
 * base class with its insert, select, update and delete procedures. The two overrides add the
 * schedule type and time zone after the base class has done its own parameter and column work.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ScheduleDao : BaseDao<Schedule>, IScheduleDao
    {
        #region Stored Procedure Names

        protected override string InsertStoredProcedureName
        {
            get { return "adminScheduler_AddSchedule"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminScheduler_GetScheduleDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminScheduler_UpdateSchedule"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminScheduler_DeleteSchedule"; }
        }

        #endregion

        #region Protected Methods

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Schedule entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            // The enum is bound as Int32. The reader code turns schedule_type_id back into a
            // ScheduleType with a cast, so the two directions must stay in step.
            db.AddInParameter(command, "scheduleTypeId", DbType.Int32, entity.ScheduleType);
            db.AddInParameter(command, "timeZoneId", DbType.String, entity.TimeZoneId);
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, Schedule entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            // Casting an int to an enum never fails, so a database value with no matching
            // ScheduleType member still reaches the entity as that number.
            entity.ScheduleType = ((ScheduleType)reader.GetInt32("schedule_type_id"));
            entity.TimeZoneId = reader.GetString("time_zone_id");
        }

        #endregion
    }
}

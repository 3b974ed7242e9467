/*
 * Maps daily schedule rows to DailySchedule entities and runs the scheduler procedures. BaseDao
 * uses the overridden names and populate methods for per-entity work. The extra methods fetch or
 * delete daily schedules by their schedule id and delete them by site id.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public sealed class DailyScheduleDao : BaseDao<DailySchedule>, IDailyScheduleDao
	{
		protected override string InsertStoredProcedureName
		{
			get { return "adminScheduler_AddDailySchedule"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminScheduler_GetDailyScheduleDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminScheduler_UpdateDailySchedule"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminScheduler_DeleteDailySchedule"; }
		}

		/// <summary>
		/// Reads the schedule id, the three DateTime columns and the recurrence interval after the
		/// base columns. The column names must match every procedure whose rows pass through here.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, DailySchedule entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			entity.ScheduleId = reader.GetInt32("schedule_id");
			entity.Time = reader.GetDateTime("time");
			entity.StartDate = reader.GetDateTime("start_date");
			entity.EndDate = reader.GetDateTime("end_date");
			entity.RecurrenceInterval = reader.GetInt32("recurrence_interval");
		}

		protected override void PopulateParametersFromEntity(Database db, DbCommand command, DailySchedule entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "scheduleId", DbType.Int32, entity.ScheduleId);
			db.AddInParameter(command, "time", DbType.DateTime, entity.Time);
			db.AddInParameter(command, "startDate", DbType.DateTime, entity.StartDate);
			db.AddInParameter(command, "endDate", DbType.DateTime, entity.EndDate);
			db.AddInParameter(command, "recurrenceInterval", DbType.Int32, entity.RecurrenceInterval);
		}

		/// <summary>
		/// Deletes by the owning schedule id rather than by an entity, so the procedure decides
		/// which daily schedule rows match.
		/// </summary>
		public void DeleteDailySchedule(int scheduleId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminScheduler_DeleteDailyScheduleByScheduleId");
			database.AddInParameter(dbCommand, "scheduleId", DbType.Int32, scheduleId);

			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Returns null when no row comes back, unlike GetDefaultCurrency, so callers must check
		/// for null. If several rows match, only the first is read.
		/// </summary>
		public DailySchedule GetDailySchedule(int scheduleId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminScheduler_GetDailyScheduleByScheduleId");
			database.AddInParameter(dbCommand, "scheduleId", DbType.Int32, scheduleId);

			DailySchedule entity = null;

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					entity = new DailySchedule();
					PopulateEntityFromReader(reader, entity);
				}
			}

			return entity;
		}

		/// <summary>
		/// Sends a single site id; the procedure decides which daily schedules belong to that site.
		/// </summary>
		public void DeleteDailyScheduleBySiteId(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminScheduler_DeleteDailyScheduleBySiteIdList");
			database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

			database.ExecuteNonQuery(dbCommand);
		}
	}
}

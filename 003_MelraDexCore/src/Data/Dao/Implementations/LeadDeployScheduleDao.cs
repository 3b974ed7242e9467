/*
 * Maps weekly lead-delivery schedule rows, each holding a site, a weekday, a time of day and the
 * last end time, to stored procedures. The overrides give BaseDao the procedure names and the
 * mapping for single rows. The public methods list all schedules, list one site's schedules, or
 * delete a site's schedules. Column and parameter names here are camelCase, unlike the snake_case
 * columns read by the other lead DAOs.
 */
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class LeadDeployScheduleDao : BaseDao<LeadDeploySchedule>, ILeadDeployScheduleDao
	{
		protected override string InsertStoredProcedureName
		{
			get { return "adminLead_AddLeadDeploySchedule"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicLead_GetLeadDeployScheduleDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
            get { return "adminLead_UpdateLeadDeploySchedule"; }
		}

		protected override string DeleteStoredProcedureName
		{
            get { return "adminLead_DeleteLeadDeploySchedule"; }
		}

		/// <summary>
		/// Result columns are read by their camelCase names, so the procedures must return exactly
		/// siteId, weekday, time and lastEndTime.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, LeadDeploySchedule entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.SiteId = reader.GetInt32("siteId");
			// The stored integer is cast to System.DayOfWeek, where 0 is Sunday and 6 is Saturday;
			// nothing checks that the value falls in that range.
			entity.Weekday = (System.DayOfWeek)reader.GetInt32("weekday");
			// The time is kept as the stored string and is not parsed here.
			entity.Time = reader.GetString("time");
			// A null column leaves LastEndTime null.
			entity.LastEndTime = reader.GetNullableDateTime("lastEndTime");
		}

		protected override void PopulateParametersFromEntity(Database db, DbCommand command, LeadDeploySchedule entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			// The weekday is written back as its DayOfWeek integer, so Monday is stored as 1,
			// matching the cast used when reading.
			db.AddInParameter(command, "weekday", DbType.Int32, (int)entity.Weekday);
			db.AddInParameter(command, "time", DbType.String, entity.Time);
			// The nullable value is passed as is, so a missing LastEndTime is sent as a null
			// parameter value.
			db.AddInParameter(command, "lastEndTime", DbType.DateTime, entity.LastEndTime);
		}

        /// <summary>
        /// Gets all rows of the schedule table from the database
        /// </summary>
        /// <returns>LeadDeployScheduleCollection object filled with the resulting rows</returns>
		public LeadDeployScheduleCollection GetLeadSchedules()
		{
            // Takes no parameters, so schedules for all sites come back in one collection.
            Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("publicLead_GetLeadDeployScheduleList");

			LeadDeployScheduleCollection collection = new LeadDeployScheduleCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					LeadDeploySchedule entity = new LeadDeploySchedule();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

        /// <summary>
        /// Gets rows from the schedule table within the specified site
        /// </summary>
        /// <param name="siteId">The unique id of the site</param>
        /// <returns>LeadDeployScheduleCollection object filled with the resulting rows</returns>
		public LeadDeployScheduleCollection GetLeadSchedules(int siteId)
		{
			// Same mapping as the list above, limited by the procedure to the given site; an empty
			// collection is returned when the site has no schedules.
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("publicLead_GetLeadDeployScheduleBySiteIdList");
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);

			LeadDeployScheduleCollection collection = new LeadDeployScheduleCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					LeadDeploySchedule entity = new LeadDeploySchedule();
					PopulateEntityFromReader(reader, entity);

					collection.Add(entity);
				}
			}

			return collection;
		}

        /// <summary>
        /// Deletes the schedules rows for the given site
        /// </summary>
        /// <param name="siteId">The unique id of the site</param>
		public void DeleteLeadDeployScheduleListBySiteId(int siteId)
		{
			// Removes all of the site's schedule rows in one procedure call.
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand command = db.GetStoredProcCommand("adminLead_DeleteLeadDeployScheduleBySiteIdList");
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);
			db.ExecuteNonQuery(command);
		}
	}
}

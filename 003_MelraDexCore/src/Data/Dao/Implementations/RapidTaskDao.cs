/*
 * Reads and writes RapidTask rows through stored procedures. The four name properties give BaseDao
 * its delete, insert, update and select procedures, and the two Populate overrides map columns to
 * properties in both directions. Each extra public method opens the default database from
 * DatabaseFactory and runs one procedure. The read methods copy rows into entities through the
 * same PopulateEntityFromReader, and status and task type move as integer ids cast to and from
 * their enums.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class RapidTaskDao : BaseDao<RapidTask>, IRapidTaskDao
    {
        protected override string DeleteStoredProcedureName
        {
            get { return "adminRapidTask_DeleteRapidTask"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminRapidTask_AddRapidTask"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminRapidTask_UpdateRapidTask"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicRapidTask_GetRapidTask"; }
        }

        /// <summary>
        /// Returns the job's tasks in the order the procedure yields them. A job with no tasks
        /// gives an empty collection, not null.
        /// </summary>
        public RapidTaskCollection GetRapidTasksByRapidJobId(int rapidJobId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRapidJob_GetRapidTasksByRapidJobId");
            database.AddInParameter(command, "rapidJobId", DbType.Int32, rapidJobId);
            RapidTaskCollection collection = new RapidTaskCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RapidTask entity = new RapidTask();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Never returns null. With no matching row the caller gets a new RapidTask with default
        /// values. With several rows each one overwrites the same instance, so the last row wins.
        /// </summary>
        public RapidTask GetRapidTaskByJobIdAndTaskType(int rapidJobId, RapidTaskType taskType)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRapidJob_GetRapidTaskByJobIdAndTaskType");
            database.AddInParameter(command, "rapidJobId", DbType.Int32, rapidJobId);
            database.AddInParameter(command, "rapidTaskType", DbType.Int32, (int)taskType);

            RapidTask task = new RapidTask();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    PopulateEntityFromReader(reader, task);
                }
            }

            return task;
        }

        /// <summary>
        /// Changes only the status of the task with the given id. No other field is sent.
        /// </summary>
        public void UpdateTaskStatus(int taskId, RapidStatus status)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRapidTask_UpdateRapidTaskStatusById");
            database.AddInParameter(command, "rapid_status_id", DbType.Int32, status);
            database.AddInParameter(command, "id", DbType.Int32, taskId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Writes back the outcome of a report run, matched by Id: status, duration, error flag and
        /// message, and report path. Job id, task type, start time and end time are not sent by
        /// this call.
        /// </summary>
        public void UpdateRapidReportTask(RapidTask rapidTask)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRapidTask_UpdateRapidReportTask");
            database.AddInParameter(command, "rapid_status_id", DbType.Int32, rapidTask.Status);
            database.AddInParameter(command, "duration", DbType.Decimal, rapidTask.Duration);
            database.AddInParameter(command, "error_message", DbType.String, rapidTask.ErrorMessage);
            database.AddInParameter(command, "is_error", DbType.Boolean, rapidTask.IsError);
            database.AddInParameter(command, "report_path", DbType.String, rapidTask.ReportPath);
            database.AddInParameter(command, "id", DbType.Int32, rapidTask.Id);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// The base call fills the shared columns first. The integer ids are cast straight to the
        /// enums, so an id with no matching member still yields an enum value rather than an error.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, RapidTask entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.RapidJobId = reader.GetInt32("rapid_job_id");
            entity.Status = (RapidStatus)reader.GetInt32("rapid_status_id");
            entity.TaskType = (RapidTaskType)reader.GetInt32("rapid_task_type_id");
            entity.StartTime = reader.GetNullableDateTime("start_time");
            entity.EndTime = reader.GetNullableDateTime("end_time");
            entity.IsError = reader.GetBoolean("is_error");
            entity.ErrorMessage = reader.GetNullableString("error_message");
            entity.ReportPath = reader.GetNullableString("report_path");
        }

        /// <summary>
        /// Adds the task fields after the base parameters, with the enums sent as integers. The
        /// snake_case names must match the parameter names the procedures declare.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, RapidTask entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "rapid_job_id", DbType.Int32, entity.RapidJobId);
            db.AddInParameter(command, "rapid_status_id", DbType.Int32, (int)entity.Status);
            db.AddInParameter(command, "rapid_task_type_id", DbType.Int32, (int)entity.TaskType);
            db.AddInParameter(command, "start_time", DbType.DateTime, entity.StartTime);
            db.AddInParameter(command, "end_time", DbType.DateTime, entity.EndTime);
            db.AddInParameter(command, "is_error", DbType.Boolean, entity.IsError);
            db.AddInParameter(command, "error_message", DbType.String, entity.ErrorMessage);
            db.AddInParameter(command, "report_path", DbType.String, entity.ReportPath);
        }
    }
}

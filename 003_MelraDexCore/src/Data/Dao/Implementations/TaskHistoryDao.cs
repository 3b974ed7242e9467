/*
 * Maps scheduler task-run history rows between TaskHistory entities and stored procedures through
 * Enterprise Library's Data Access block. The four procedure-name overrides and the two mapping
 * hooks plug into BaseDao's generic operations. The public methods build their own commands, each
 * on a fresh database from DatabaseFactory, and all reuse PopulateEntityFromReader so every query
 * fills entities the same way. List reads collect every row into a TaskHistoryCollection, while
 * single reads take only the first row and return null when there is none. The paged read also
 * reports a total count through an output parameter, and the deletes run a procedure without
 * reading results back.
 */
using System;
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Entity-specific behaviour comes from the overrides below; the shared operations come from
    /// BaseDao&lt;TaskHistory&gt;.
    /// </summary>
    public sealed class TaskHistoryDao : BaseDao<TaskHistory>, ITaskHistoryDao
    {
        #region BaseDao Overrides
        /// <summary>
        /// These strings are the procedure names the base class is given for its generic
        /// operations, so renaming a procedure in the database means changing the matching string
        /// here.
        /// </summary>
        protected override string InsertStoredProcedureName { get { return "adminScheduler_AddTaskHistory"; } }

        protected override string SelectStoredProcedureName { get { return "adminScheduler_GetTaskHistoryDetail"; } }

        protected override string UpdateStoredProcedureName { get { return "adminScheduler_UpdateTaskHistory"; } }

        protected override string DeleteStoredProcedureName { get { return "adminScheduler_DeleteTaskHistory"; } }

        /// <summary>
        /// The base class's parameters are added first, then one input parameter per history field;
        /// each name must match a parameter declared by the stored procedures that receive this
        /// command.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, TaskHistory entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "taskId",        DbType.Int32, entity.TaskId);
            db.AddInParameter(command, "triggerId",     DbType.Int32, entity.TriggerId);
            db.AddInParameter(command, "startTime",     DbType.DateTime, entity.StartTime);
            db.AddInParameter(command, "endTime",       DbType.DateTime, entity.EndTime);
            db.AddInParameter(command, "status",        DbType.String, entity.Status);
            db.AddInParameter(command, "statusMessage", DbType.String, entity.StatusMessage);
            // StatusCode is sent as its underlying int, the inverse of the cast in
            // PopulateEntityFromReader.
            db.AddInParameter(command, "statusCode",    DbType.Int32, (int)entity.StatusCode);
        }

        /// <summary>
        /// Every procedure whose rows pass through here, including the list and single-row
        /// procedures below, is expected to return these named columns in addition to the base
        /// ones.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, TaskHistory entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.TaskId        = reader.GetInt32("task_id");
            entity.TriggerId     = reader.GetInt32("trigger_id");
            entity.StartTime     = reader.GetDateTime("start_time");
            entity.EndTime       = reader.GetDateTime("end_time");
            entity.Status        = reader.GetString("status");
            entity.StatusMessage = reader.GetString("status_message");
            // The cast accepts any integer, so a status_code with no matching TaskStatusCode
            // member still yields a value instead of failing; for example, 7 becomes
            // (TaskStatusCode)7.
            entity.StatusCode    = (TaskStatusCode)reader.GetInt32("status_code");
        }
        #endregion

        /// <summary>
        /// Returns one page of history plus the overall match count. pageSize and currentPage are
        /// passed through unchanged, so the page numbering base is whatever the procedure uses.
        /// taskId and triggerId may be null and are passed as they stand.
        /// </summary>
        public TaskHistoryCollection GetTaskHistory(int? taskId, int? triggerId, int pageSize, int currentPage)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_GetTaskHistoryByTaskIdTriggerIdByBatchSizeByCurrentPage");
            db.AddInParameter(cmd, "taskId", DbType.Int32, taskId);
            db.AddInParameter(cmd, "triggerId", DbType.Int32, triggerId);
            db.AddInParameter(cmd, "currentPage", DbType.Int32, currentPage);
            db.AddInParameter(cmd, "pageSize", DbType.Int32, pageSize);
            // Registered as an output parameter so the procedure can report the total number of
            // matching rows separately from the rows returned for the page.
            db.AddOutParameter(cmd, "totalCount", DbType.Int32, 0);
            TaskHistoryCollection taskHistoryCollection = new TaskHistoryCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    var taskHistory = new TaskHistory();
                    PopulateEntityFromReader(reader, taskHistory);
                    taskHistoryCollection.Add(taskHistory);
                }
            }
            // This is read only after the using block has disposed the reader, because ADO.NET
            // providers fill output parameters once the result set is closed. The cast needs the
            // procedure to set an integer, since a DBNull value would make it throw.
            taskHistoryCollection.TotalCount = (int)db.GetParameterValue(cmd, "totalCount");
            return taskHistoryCollection;
        }

        /// <summary>
        /// Returns every history row for the trigger, or an empty collection rather than null when
        /// there are none.
        /// </summary>
        public TaskHistoryCollection GetTaskHistoryByTriggerId(int triggerId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_GetTaskHistoryByTriggerId");
            db.AddInParameter(cmd, "triggerId", DbType.Int32, triggerId);

            TaskHistoryCollection taskHistoryCollection = new TaskHistoryCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    var taskHistory = new TaskHistory();
                    PopulateEntityFromReader(reader, taskHistory);
                    taskHistoryCollection.Add(taskHistory);
                }
            }
            return taskHistoryCollection;
        }

        public void DeleteTaskHistoryByTaskId(int taskId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_DeleteTaskHistoryByTaskIdList");
            db.AddInParameter(cmd, "taskId", DbType.Int32, taskId);
            db.ExecuteNonQuery(cmd);
        }

        public void DeleteTaskHistoryBySiteId(int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_DeleteTaskHistoryBySiteIdList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Only the first row is used, and any further rows are ignored, so which row counts as
        /// last is decided by the procedure. Returns null when no row comes back, so callers must
        /// check before use.
        /// </summary>
        public TaskHistory GetLastSuccessfullyExecutedTaskHistory(int taskId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_GetTaskHistoryByTaskIdLastSuccessfullStartTimeDetail");
            db.AddInParameter(cmd, "taskId", DbType.Int32, taskId);
            TaskHistory taskHistory = null;
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                if (reader.Read())
                {
                    taskHistory = new TaskHistory();
                    PopulateEntityFromReader(reader, taskHistory);
                }
            }
            return taskHistory;
        }

        /// <summary>
        /// Passes a task id and a record count; which rows are removed is decided inside the
        /// procedure.
        /// </summary>
        public void DeleteTaskHistoryByTaskIdRecordCount(int taskId, int recordCount)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_DeleteTaskHistoryByTaskIdRecordCount");
            db.AddInParameter(cmd, "taskId", DbType.Int32, taskId);
            db.AddInParameter(cmd, "recordCount", DbType.Int32, recordCount);
            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// siteId may be null and is passed as it stands. Like the other single-row reads, this
        /// returns null when no row comes back.
        /// </summary>
        public TaskHistory GetLastSuccessfullyExecutedItemFromHistory(int taskId, int? siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_GetTaskHistoryByTaskIdSiteIdStatusDetail");
            db.AddInParameter(cmd, "taskId", DbType.Int32, taskId);
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            TaskHistory taskHistory = null;
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                if (reader.Read())
                {
                    taskHistory = new TaskHistory();
                    PopulateEntityFromReader(reader, taskHistory);
                }
            }
            return taskHistory;
        }

        /// <summary>
        /// Same shape as GetLastSuccessfullyExecutedItemFromHistory, but it calls a different
        /// procedure, which chooses the row.
        /// </summary>
        public TaskHistory GetLastExecutedItemFromHistory(int taskId, int? siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_GetLastTaskHistoryByTaskIdSiteIdStatusDetail");
            db.AddInParameter(cmd, "taskId", DbType.Int32, taskId);
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            TaskHistory taskHistory = null;
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                if (reader.Read())
                {
                    taskHistory = new TaskHistory();
                    PopulateEntityFromReader(reader, taskHistory);
                }
            }
            return taskHistory;
        }
    }
}

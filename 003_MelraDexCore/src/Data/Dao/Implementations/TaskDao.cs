using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Provides an SQL Server based data access layer for Task.
    /// </summary>
    /// <since>3.5.0</since>
    /// <version>3.7.0</version>
    public sealed class TaskDao : BaseDao<Task>, ITaskDao
    {
        #region Overrides of BaseDao<Task>

        /// <summary>
        /// Gets the name of the stored procedure used to insert the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to insert the record.
        /// </value>
        protected override string InsertStoredProcedureName
        {
            get { return "adminScheduler_AddTask"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to update the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to update the record.
        /// </value>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminScheduler_UpdateTask"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to delete the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to delete the record.
        /// </value>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminScheduler_DeleteTask"; }
        }

        /// <summary>
        /// Gets the name of the stored procedure used to select the record.
        /// </summary>
        /// <value>
        /// The name of the stored procedure used to select the record.
        /// </value>
        protected override string SelectStoredProcedureName
        {
            get { return "adminScheduler_GetTaskDetail"; }
        }

        /// <summary>
        /// Populates the supplied command's parameters collection using the supplied entity.
        /// </summary>
        /// <param name="db">The database object used.</param>
        /// <param name="command">The command whose parameters will be populated.</param>
        /// <param name="entity">The entity containing values to populate command with.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Task entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "taskName", DbType.String, entity.TaskName);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            // LastRunTime may be null; the parameter then carries a null to the procedure.
            db.AddInParameter(command, "lastRunTime", DbType.DateTime, entity.LastRunTime);
            db.AddInParameter(command, "status", DbType.String, entity.Status);
            db.AddInParameter(command, "taskType", DbType.Int32, (int)entity.Type);
            db.AddInParameter(command, "notificationEmails", DbType.String, entity.NotificationEmails);
            db.AddInParameter(command, "emailNotificationSetting", DbType.Int32, (int)entity.EmailNotificationSetting);
        }

        /// <summary>
        /// Populates the entity's all properties (except parent properties) using the supplied reader.
        /// </summary>
        /// <param name="reader">The reader to read from.</param>
        /// <param name="entity">The entity to populate..</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Task entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.TaskName = reader.GetString("task_name");
            // site_id and last_run_time are read as nullable, so a NULL column gives null instead
            // of a value.
            entity.SiteId = reader.GetNullableInt32("site_id");
            entity.LastRunTime = reader.GetNullableDateTime("last_run_time");
            entity.Status = reader.GetString("status");
            // The integer columns are cast to the enums without checking, so unknown values become
            // undefined members.
            entity.Type = (TaskType)reader.GetInt32("task_type");
            entity.NotificationEmails = reader.GetString("notification_emails");
            entity.EmailNotificationSetting = (TaskEmailNotificationSetting)reader.GetInt32("email_notification_setting");
        }

        #endregion

        /// <summary>
        /// Gets all records.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="taskType">Type of the task.</param>
        /// <param name="taskStatus">The task status.</param>
        /// <param name="taskName">Name of the task.</param>
        /// <returns>All records.</returns>
        public TaskCollection GetTasks(int? siteId, int startIndex, int endIndex, TaskType? taskType, TaskStatusCode? taskStatus, string taskName)
        {
            // The nullable enum is converted to a nullable int so that a missing filter reaches
            // the procedure as null.
            int? taskTypeId = null;
            if (taskType != null)
            {
                taskTypeId = (int)taskType.Value;
            }
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_GetTaskBySiteIdStartIndexEndIndexTaskTypeTaskNameList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddInParameter(command, "taskTypeId", DbType.Int32, taskTypeId);
            db.AddInParameter(command, "taskStatus", DbType.Int32, taskStatus);
            db.AddInParameter(command, "taskName", DbType.String, taskName);
            // The output value is read only after the reader is disposed, because ADO.NET fills
            // output parameters after the result set is closed.
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);
            var result = new TaskCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var task = new Task();
                    PopulateEntityFromReader(reader, task);
                    result.Add(task);
                }
            }
            // A direct cast to int throws if the procedure leaves totalCount NULL.
            result.TotalCount = (int)db.GetParameterValue(command, "totalCount");
            return result;
        }

        /// <summary>
        /// Gets tasks by task types.
        /// </summary>
        /// <param name="taskTypes">The task types.</param>
        /// <returns>Collection.</returns>
        /// <since>4.0.0</since>
        public TaskCollection GetTasks(TaskTypeCollection taskTypes)
        {
            // Builds a comma-separated list of the enum ids, for example members with values 1, 3
            // and 4 give "1,3,4". The invariant culture keeps the digits free of local formatting.
            // An empty collection gives an empty string.
            var sb = new StringBuilder();
            for (int i = 0; i < taskTypes.Count; i++)
            {
                if (i != 0)
                {
                    sb.Append(",");
                }
                // The comma goes before every item except the first, so the list has no leading or
                // trailing comma.
                sb.Append(((int)taskTypes[i]).ToString(CultureInfo.InvariantCulture));
            }
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_GetTaskByTaskTypesList");
            db.AddInParameter(command, "taskTypes", DbType.String, sb.ToString());
            var result = new TaskCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var task = new Task();
                    PopulateEntityFromReader(reader, task);
                    result.Add(task);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets tasks by task types.
        /// </summary>
        /// <param name="taskTypes">The task types.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns>Collection.</returns>
        /// <since>4.0.0</since>
        public TaskCollection GetTasks(TaskTypeCollection taskTypes, int startIndex, int endIndex)
        {
            // Same comma-separated id list as the overload above.
            var sb = new StringBuilder();
            for (int i = 0; i < taskTypes.Count; i++)
            {
                if (i != 0)
                {
                    sb.Append(",");
                }
                sb.Append(((int)taskTypes[i]).ToString(CultureInfo.InvariantCulture));
            }
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_GetTaskByTaskTypesPageList");
            db.AddInParameter(command, "taskTypes", DbType.String, sb.ToString());
            // This paged variant returns no total count; the collection's TotalCount is not set
            // here.
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            var result = new TaskCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var task = new Task();
                    PopulateEntityFromReader(reader, task);
                    result.Add(task);
                }
            }
            return result;
        }
        /// <summary>
        /// Removes every task of the site in one call and returns nothing.
        /// </summary>
        public void DeleteTasksBySiteId(int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminScheduler_DeleteTaskBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }
    }
}

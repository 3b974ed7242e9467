/*
 * Maps task settings, which are string name/value pairs belonging to a task, between TaskSetting
 * entities and stored procedures. The overrides supply BaseDao with procedure names and the field
 * mapping in both directions. GetTaskSettings reads all settings of one task through that mapping,
 * and two delete methods remove settings in bulk by task or by site.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections.SettingCollections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities.Settings;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class TaskSettingDao : BaseDao<TaskSetting>, ITaskSettingDao
    {
        #region Base Dao Overrides
        protected override string InsertStoredProcedureName { get { return "adminScheduler_AddTaskSetting"; } }

        protected override string UpdateStoredProcedureName { get { return "adminScheduler_UpdateTaskSetting"; } }

        protected override string DeleteStoredProcedureName { get { return "adminScheduler_DeleteTaskSetting"; } }

        protected override string SelectStoredProcedureName { get { return "adminScheduler_GetTaskSettingDetail"; } }

        /// <summary>
        /// Reads task_id, setting_name and setting_value after the base columns. SettingValue stays
        /// a string, so any typed interpretation is left to callers.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, TaskSetting entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.TaskId       = reader.GetInt32("task_id");
            entity.SettingName  = reader.GetString("setting_name");
            entity.SettingValue = reader.GetString("setting_value");
        }
        /// <summary>
        /// The base parameters go first; taskId, settingName and settingValue must match the
        /// parameter names the procedures declare.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db,
                                                             DbCommand command,
                                                             TaskSetting entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "taskId", DbType.Int32, entity.TaskId);
            db.AddInParameter(command, "settingName", DbType.String, entity.SettingName);
            db.AddInParameter(command, "settingValue", DbType.String, entity.SettingValue);
        }
        #endregion

        #region Concrete methods
        
        
        /// <summary>
        /// Builds a new collection with one entity per row, so a task without settings yields an
        /// empty collection rather than null. The using block disposes the reader even if mapping a
        /// row throws.
        /// </summary>
        public TaskSettingCollection GetTaskSettings(int taskId)
        {
            var db        = DatabaseFactory.CreateDatabase();
            var cmd       = db.GetStoredProcCommand("adminScheduler_GetTaskSettingByTaskIdList");
            db.AddInParameter(cmd, "taskId", DbType.Int32, taskId);
            var settingsCollection = new TaskSettingCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    var setting = new TaskSetting();
                    PopulateEntityFromReader(reader, setting);
                    settingsCollection.Add(setting);
                }
            }
            return settingsCollection;
        }

        /// <summary>
        /// Bulk delete for one task; no rows or counts are read back.
        /// </summary>
        public void DeleteTaskSettingByTaskId(int taskId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_DeleteTaskSettingByTaskIdList");
            db.AddInParameter(cmd, "taskId", DbType.Int32, taskId);
            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Deletes by site rather than by task; the link between sites and settings is resolved
        /// inside the procedure.
        /// </summary>
        public void DeleteTaskSettingBySiteId(int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_DeleteTaskSettingBySiteIdList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(cmd);
        }
        #endregion
    }
}

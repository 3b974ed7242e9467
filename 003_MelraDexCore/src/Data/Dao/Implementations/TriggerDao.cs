/*
 * Maps scheduler triggers between Trigger entities and stored procedures. The overrides give
 * BaseDao its procedure names and the field mapping in both directions. GetTriggers lists a task's
 * triggers through that mapping, and DeleteTriggerList removes triggers by site.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class TriggerDao : BaseDao<Trigger>, ITriggerDao
    {
        #region Base Dao Overrides
        protected override string InsertStoredProcedureName { get { return "adminScheduler_AddTrigger"; } }

        protected override string UpdateStoredProcedureName { get { return "adminScheduler_UpdateTrigger"; } }

        protected override string DeleteStoredProcedureName { get { return "adminScheduler_DeleteTrigger"; } }

        protected override string SelectStoredProcedureName { get { return "adminScheduler_GetTriggerDetail"; } }

        protected override void PopulateEntityFromReader(NullableDataReader reader, Trigger entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.TaskId      = reader.GetInt32("task_id");
            entity.TriggerName = reader.GetString("trigger_name");
            // The trigger type is stored as an int. The cast accepts any value, so an integer with
            // no TriggerType member is kept as it is rather than rejected.
            entity.Type        = (TriggerType)reader.GetInt32("trigger_type");
        }
        protected override void PopulateParametersFromEntity(Database db,
                                                             DbCommand command,
                                                             Trigger entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "taskId", DbType.Int32, entity.TaskId);
            db.AddInParameter(command, "triggerName", DbType.String, entity.TriggerName);
            // Sent as the enum's underlying int, the inverse of the cast in
            // PopulateEntityFromReader.
            db.AddInParameter(command, "triggerType", DbType.Int32, (int)entity.Type);
        }
        #endregion

        #region Concrete methods
        /// <summary>
        /// Returns all triggers of a task, with each row mapped by PopulateEntityFromReader, or an
        /// empty collection when there are none.
        /// </summary>
        public TriggerCollection GetTriggers(int taskId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_GetTriggerByTaskIdList");
            db.AddInParameter(cmd, "taskId", DbType.Int32, taskId);
            var triggerCollection = new TriggerCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    var trigger = new Trigger();
                    PopulateEntityFromReader(reader, trigger);
                    triggerCollection.Add(trigger);
                }
            }
            return triggerCollection;
        }

        /// <summary>
        /// Takes a site id, and the procedure deletes the triggers it matches for that site;
        /// nothing is returned.
        /// </summary>
        public void DeleteTriggerList(int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var cmd = db.GetStoredProcCommand("adminScheduler_DeleteTriggerBySiteIdList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(cmd);
        }
        #endregion Concrete methods
    }
}

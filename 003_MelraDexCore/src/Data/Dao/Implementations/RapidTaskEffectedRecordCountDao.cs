/*
 * Persists per-task record counts, each tied to a rapid task and a count type, through stored
 * procedures. Besides the BaseDao overrides, it offers a save through a separate procedure that
 * writes back the stored row's id and timestamps. It also offers a query that lists every count
 * for one task. The save and the read both use the same parameter and row mapping overrides, so a
 * column change needs only those two methods updated.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class RapidTaskEffectedRecordCountDao : BaseDao<RapidTaskEffectedRecordCount>, Interfaces.IRapidTaskEffectedRecordCountDao
    {
        #region implemented abstract members of BaseDao
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminRapidTask_DeleteRapidTaskEffectedRecordCount";
            }
        }

        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminRapidTask_AddRapidTaskEffectedRecordCount";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminRapidTask_UpdateRapidTaskEffectedRecordCount";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicRapidTask_GetRapidTaskEffectedRecordCount";
            }
        }

        /// <summary>
        /// The base mapping runs first, then the three count columns are read.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, RapidTaskEffectedRecordCount entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.RapidTaskId = reader.GetInt32("rapid_task_id");
            // The type id is cast straight to the enum, so an id with no named member still
            // becomes a value.
            entity.RapidTaskEffectedRecordCountType = (RapidTaskEffectedRecordCountType)reader.GetInt32("rapid_task_effected_record_count_type_id");
            entity.RecordCount = reader.GetInt32("record_count");
        }

        /// <summary>
        /// Base parameters come first, then the task id, the count type as its integer value, and
        /// the count.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, RapidTaskEffectedRecordCount entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "rapid_task_id", DbType.Int32, entity.RapidTaskId);
            db.AddInParameter(command, "rapid_task_effected_record_count_type_id", DbType.Int32, (int)entity.RapidTaskEffectedRecordCountType);
            db.AddInParameter(command, "record_count", DbType.Int32, entity.RecordCount);
        }
        #endregion

        /// <summary>
        /// Sends the same input parameters as the regular mapping, then adds id, created and
        /// modified as outputs. After the call it copies those outputs into the entity, so the
        /// passed object ends up holding the database's id and timestamps.
        /// </summary>
        public void SaveByTaskIdAndCountType(RapidTaskEffectedRecordCount entity)
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapidTask_SaveRapidTaskEffectedRecordCount");
            PopulateParametersFromEntity(db, dbCommand, entity);
            db.AddOutParameter(dbCommand, "id", DbType.Int32, 4);
            db.AddOutParameter(dbCommand, "created", DbType.DateTime, 2);
            db.AddOutParameter(dbCommand, "modified", DbType.DateTime, 2);

            db.ExecuteNonQuery(dbCommand);

            // The casts expect each output to be set. A DBNull in one of them throws at that line
            // and leaves the fields assigned before it already changed.
            entity.Id = (int)db.GetParameterValue(dbCommand, "id");
            entity.Created = (DateTime)db.GetParameterValue(dbCommand, "created");
            entity.Modified = (DateTime)db.GetParameterValue(dbCommand, "modified");
        }

        /// <summary>
        /// Reads every count row for the task through the same mapping as single selects. A task
        /// with no rows gives an empty collection.
        /// </summary>
        public RapidTaskEffectedRecordCountCollection GetRapidTaskCountsByRapidTaskId(int rapidTaskId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("publicRapidTask_GetRapidTaskCountsByRapidTaskId");
            db.AddInParameter(dbCommand, "rapidTaskId", DbType.Int32, rapidTaskId);
            RapidTaskEffectedRecordCountCollection list = new RapidTaskEffectedRecordCountCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var entity = new RapidTaskEffectedRecordCount();
                    PopulateEntityFromReader(reader, entity);
                    list.Add(entity);
                }
            }
            return list;
        }
    }
}

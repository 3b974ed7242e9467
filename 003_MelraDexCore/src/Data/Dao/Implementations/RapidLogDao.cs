/*
 * Stores and reads RapidLog entries through stored procedures, and lists the log rows for one
 * queue entry. The overrides give BaseDao its procedure names and the mapping in both directions.
 * GetByQueueId reuses the same row mapping for each log row it reads.
 */
using System;
using System.Data;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class RapidLogDao : BaseDao<RapidLog>, IRapidLogDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminRapid_AddRapidLog"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminRapid_GetRapidLogDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminRapid_UpdateRapidLog"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminRapid_DeleteRapidLog"; }
        }

        /// <summary>
        /// This does not call the base mapping, so only these seven fields are filled from a row.
        /// The count column may be null and maps to a nullable Count.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, RapidLog entity)
        {
            entity.JobId = reader.GetString("job_id");
            entity.Date = reader.GetDateTime("date");
            entity.Level = reader.GetString("level");
            entity.Message = reader.GetString("message");
            entity.Exception = reader.GetString("exception");
            entity.Count = reader.GetNullableInt32("count");
            entity.Action = reader.GetString("action");
        }

        /// <summary>
        /// Sends the same seven fields under @-prefixed names. No base parameters are added.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, RapidLog entity)
        {           
            db.AddInParameter(command, "@jobId", DbType.String, entity.JobId);
            db.AddInParameter(command, "@date", DbType.DateTime, entity.Date);
            db.AddInParameter(command, "@level", DbType.String, entity.Level);
            db.AddInParameter(command, "@message", DbType.String, entity.Message);
            db.AddInParameter(command, "@exception", DbType.String, entity.Exception);
            db.AddInParameter(command, "@count", DbType.Int32, entity.Count);
            db.AddInParameter(command, "@action", DbType.String, entity.Action);
        }

        /// <summary>
        /// Passes the queue id under the parameter name id and returns one RapidLog per row. It
        /// returns an empty collection when no rows come back.
        /// </summary>
        public RapidLogCollection GetByQueueId(int queueId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapid_GetRapidLogByQueueId");
            db.AddInParameter(dbCommand, "id", DbType.Int32, queueId);
            RapidLogCollection list = new RapidLogCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var logEntity = new RapidLog();
                    PopulateEntityFromReader(reader, logEntity);
                    list.Add(logEntity);
                }
            }
            return list;
        }
    }
}

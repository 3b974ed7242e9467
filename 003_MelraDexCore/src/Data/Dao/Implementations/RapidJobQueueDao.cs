/*
 * Persists RapidJobQueue entries through stored procedures and lists them page by page, with
 * optional vendor and action filters. For a listing, RapidJobQueueListQueryBuilder produces the
 * SQL text. That text and two string parameters go to a generic execute procedure. Each returned
 * row is mapped with PopulateEntityFromReader, and the unpaged match count is read back from an
 * output parameter. A second method returns the action column of each row its procedure yields.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class RapidJobQueueDao : BaseDao<RapidJobQueue>, IRapidJobQueueDao
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminRapid_AddRapidJobQueue"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminRapid_GetRapidJobQueueDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminRapid_UpdateRapidJobQueue"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminRapid_DeleteRapidJobQueue"; }
        }

        /// <summary>
        /// This does not call the base mapping; every field, including Id, is read here. Id comes
        /// from the builder's alias of job_queue_id as id, so the generated query and this mapping
        /// must keep the same column names. The four nullable getters cover columns that may hold
        /// null.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, RapidJobQueue entity)
        {
            entity.Id = reader.GetInt32("id");            
            entity.VendorId = reader.GetInt32("vendor_id");
            entity.QueueTime = reader.GetDateTime("queue_time");
            entity.StartTime = reader.GetNullableDateTime("start_time");
            entity.JobId = reader.GetString("job_id");
            entity.Action = reader.GetString("action");
            entity.Priority = reader.GetInt32("priority");
            entity.Completed = reader.GetNullableBoolean("completed");
            entity.StopTime = reader.GetNullableDateTime("stop_time");
            entity.HasErrors = reader.GetNullableBoolean("has_errors");
            entity.ErrorDescription = reader.GetString("error_description");
        }

        /// <summary>
        /// Parameter names carry an @ prefix and no base parameters are added, so this method sends
        /// no Id.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, RapidJobQueue entity)
        {           
            db.AddInParameter(command, "@vendorId", DbType.Int32, entity.VendorId);
            db.AddInParameter(command, "@queueTime", DbType.DateTime, entity.QueueTime);
            db.AddInParameter(command, "@startTime", DbType.DateTime, entity.StartTime);
            db.AddInParameter(command, "@jobId", DbType.String, entity.JobId);
            db.AddInParameter(command, "@action", DbType.String, entity.Action);
            db.AddInParameter(command, "@priority", DbType.Int32, entity.Priority);
            db.AddInParameter(command, "@completed", DbType.Boolean, entity.Completed);
            db.AddInParameter(command, "@stopTime", DbType.DateTime, entity.StopTime);
            db.AddInParameter(command, "@hasErrors", DbType.Boolean, entity.HasErrors);
            db.AddInParameter(command, "@errorDescription", DbType.String, entity.ErrorDescription);
        }

        public RapidJobQueueCollection GetRapidJobQueueCollection(RapidJobQueueQueryParameter parameter)
        {
            var queryBuilder = new RapidJobQueueListQueryBuilder(parameter);
            var collection = new RapidJobQueueCollection();
            Database db = DatabaseFactory.CreateDatabase();

            var dbCommand = db.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
            db.AddInParameter(dbCommand, "query", DbType.String, queryBuilder.BuildQuery());
            // VendorId is sent as text. A VendorId of 0 becomes '0', which the generated WHERE
            // clause treats as no vendor filter.
            db.AddInParameter(dbCommand, "param1", DbType.String, parameter.VendorId.ToString());
            // An empty or null Action is sent as null, so the @param2 IS NULL branch of the WHERE
            // clause drops the action filter.
            db.AddInParameter(dbCommand, "param2", DbType.String, string.IsNullOrEmpty(parameter.Action) ? null : parameter.Action);
            // The generated query assigns @totalCount itself in its last statement.
            db.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var entity = new RapidJobQueue();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            // Read only after the reader is disposed, when the output value has been filled.
            collection.TotalCount = (int)db.GetParameterValue(dbCommand, "totalCount");

            return collection;
        }

        /// <summary>
        /// Returns one string per row in the procedure's order. No rows gives an empty list.
        /// </summary>
        public List<string> GetRapidJobQueueActionList() 
        {
            var actionList = new List<string>();
            Database db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminRapid_GetRapidJobQueueActionList");

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    actionList.Add(reader.GetString("action"));
                }
            }

            return actionList;
        }
    }
}

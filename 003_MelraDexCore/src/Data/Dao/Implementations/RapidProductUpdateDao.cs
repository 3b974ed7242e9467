/*
 * Stores product update payloads as JSON for a job and serves them back by job, update type and
 * status so they can be processed in batches. Inserts go through BaseDao with the single procedure
 * name set here; the other three names are getter-only auto-properties left unassigned, so they
 * yield null. UpdateRapidProductUpdateStatusById changes a row's status one row at a time, and
 * DeleteCompletedRapidUpdates clears rows per job and update type. The class is marked with the
 * Interceptor attribute naming CachingInterceptor.
 */
#region Namespaces

using System;
using System.Text;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

#endregion


namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof(CachingInterceptor))]
    public class RapidProductUpdateDao : BaseDao<RapidProductUpdates>, IRapidProductUpdateDao
    {
        #region Override Property
        protected override string InsertStoredProcedureName
        {
            get { return "adminRapidJob_AddRapidProductUpdates"; }
        }

        protected override string SelectStoredProcedureName
        {
            get;
        }

        protected override string UpdateStoredProcedureName
        {
            get;
        }

        protected override string DeleteStoredProcedureName
        {
            get;
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Status and ProductUpdateType are cast to int explicitly. The JSON payload is sent under
        /// the lowercase name productjson.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, RapidProductUpdates entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "productjson", DbType.String, entity.ProductJson);
            db.AddInParameter(command, "status", DbType.Int32, (int)entity.Status);
            db.AddInParameter(command, "jobId", DbType.Int32, entity.JobId);
            db.AddInParameter(command, "productUpdateType", DbType.Int32, (int)entity.ProductUpdateType);
        }

        /// <summary>
        /// status and product_update_type are cast directly into their enums. An unknown number
        /// becomes an undefined enum value rather than an error.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, RapidProductUpdates entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ProductJson = reader.GetString("product_json");
            entity.Status = (RapidDataProcessStatus)reader.GetInt32("status");
            entity.ProductUpdateType = (RapidProductUpdateType)reader.GetInt32("product_update_type");
            entity.JobId = reader.GetInt32("job_id");
        }
        #endregion

        #region Custom Methods
        /// <summary>
        /// Returns the collection of rapid updates
        /// </summary>
        /// <returns>RapidProductUpdateCollection</returns>
        public RapidProductUpdateCollection GetRapidProductUpdates(int jobId, RapidProductUpdateType rapidProductUpdateType, RapidDataProcessStatus status, int batchSize)
        {
            // batchSize is sent under the name limit. The status and type enums are passed as
            // objects with DbType.Int32 instead of being cast to int first, unlike the populate
            // mapping.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRapid_GetRapidUpdatesByJobIdAndStatus");
            database.AddInParameter(command, "status", DbType.Int32, status);
            database.AddInParameter(command, "limit", DbType.Int32, batchSize);
            database.AddInParameter(command, "jobId", DbType.Int32, jobId);
            database.AddInParameter(command, "rapidProductUpdateType", DbType.Int32, rapidProductUpdateType);
            // When the procedure returns no rows, the result is an empty collection rather than
            // null.
            RapidProductUpdateCollection list = new RapidProductUpdateCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RapidProductUpdates entity = new RapidProductUpdates();
                    PopulateEntityFromReader(reader, entity);
                    list.Add(entity);
                }
            }
            return list;
        }


        /// <summary>
        /// This function will update the status of a single RapidProductUpdate using productUpdateId
        /// </summary>
        public void UpdateRapidProductUpdateStatusById(int rapidUpdateId, RapidDataProcessStatus status)
        {
            // Sets the status of the single row with this id. The enum goes out with DbType.Int32.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRapid_UpdateRapidProductUpdateStatusById");
            database.AddInParameter(command, "rapidUpdateId", DbType.Int32, rapidUpdateId);
            database.AddInParameter(command, "status", DbType.Int32, status);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// This function will delete the completed rapidUpdate using taskType and JobId 
        /// </summary>
        public void DeleteCompletedRapidUpdates(int jobId, RapidProductUpdateType taskType)
        {
            // Passes only the job id and the update type, the latter under the name taskType.
            // Which rows count as completed is decided inside the procedure.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRapid_DeleteCompletedRapidProductUpdatesByJobIdAndTaskType");
            database.AddInParameter(command, "jobId", DbType.Int32, jobId);
            database.AddInParameter(command, "taskType", DbType.Int32, taskType);
            database.ExecuteNonQuery(command);
        }

        #endregion
    }
}

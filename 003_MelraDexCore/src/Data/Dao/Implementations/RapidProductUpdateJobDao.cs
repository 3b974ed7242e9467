/*
 * Reads and writes job records that pair a rapid job id with a synced flag. All four procedure
 * names are set, so BaseDao can insert, select, update and delete through the two populate
 * overrides. GetSyncCompletedJobs lists whatever the synced-jobs procedure returns, and the lookup
 * by job id returns a single entity.
 */
#region Namespaces

using System;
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
    public class RapidProductUpdateJobDao : BaseDao<RapidProductUpdateJob>, IRapidProductUpdateJobDao
    {
        #region Override Property

        protected override string DeleteStoredProcedureName
        {
            get { return "adminRapidProductUpdateJob_DeleteRapidProductUpdateJob"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminRapidProductUpdateJob_AddRapidProductUpdateJob"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminRapidProductUpdateJob_UpdateRapidProductUpdateJob"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicRapidProductUpdateJob_GetRapidProductUpdateJob"; }
        }
        #endregion

        #region Overriden Methods

        protected override void PopulateEntityFromReader(NullableDataReader reader, RapidProductUpdateJob entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.RapidJobId = reader.GetInt32("rapid_job_id");
            entity.IsSynced = reader.GetBoolean("is_synced");
        }

        /// <summary>
        /// The parameter names here are the column names themselves, rapid_job_id and is_synced,
        /// not camelCase names as in the other DAOs.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, RapidProductUpdateJob entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "rapid_job_id", DbType.Int32, entity.RapidJobId);
            db.AddInParameter(command, "is_synced", DbType.Boolean, entity.IsSynced);
        }

        #endregion

        #region Custom Methods
        public RapidProductUpdateJobCollection GetSyncCompletedJobs()
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The procedure takes no parameters, so which jobs count as synced is decided there.
            // No rows gives an empty collection.
            DbCommand command = database.GetStoredProcCommand("adminRapid_GetSyncedJobs");
            RapidProductUpdateJobCollection list = new RapidProductUpdateJobCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RapidProductUpdateJob entity = new RapidProductUpdateJob();
                    PopulateEntityFromReader(reader, entity);
                    list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// To get the RapidProductUpdateJob entity using jobId
        /// </summary>
        /// <returns>RapidProductUpdateJob</returns>
        public RapidProductUpdateJob GetRapidProductUpdateJobByJobId(int jobId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminRapid_GetRapidProductUpdateJobByJobId");
            database.AddInParameter(command, "jobId", DbType.Int32, jobId);
            // The entity is created before the query runs, so a job id with no matching row
            // returns a blank RapidProductUpdateJob rather than null. Unlike the user score
            // lookup, callers cannot test for null to detect a missing job.
            RapidProductUpdateJob entity = new RapidProductUpdateJob();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // Only the first row is mapped; any further rows are ignored.
                if (reader.Read())
                {
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }

        #endregion
    }
}

/*
 * Maps rapid job rows to RapidJob entities and back through stored procedures, and adds
 * job-specific reads and updates for queueing, reporting, production push, cleanup, paging,
 * reordering and status changes. The four procedure-name overrides and the two mapping overrides
 * feed BaseDao's generic insert, select, update and delete path. PopulateEntityFromReader maps
 * columns to properties and PopulateParametersFromEntity maps properties to parameters. Each added
 * method opens the default Enterprise Library database and runs one procedure. The methods that
 * return jobs pass every row through PopulateEntityFromReader, so all job reads share one column
 * mapping. GetCompletedRapidJobs reads its row-count output parameter only after the reader is
 * disposed, because ADO.NET fills output values once the result set is closed.
 */
using System;
using System.Data;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class RapidJobDao : BaseDao<RapidJob>, IRapidJobDao
    {
        protected override string DeleteStoredProcedureName
        {
            get { return "adminRapidJob_DeleteRapidJob"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminRapidJob_AddRapidJob"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminRapidJob_UpdateRapidJob"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicRapidJob_GetRapidJob"; }
        }

        /// <summary>
        /// The base mapping runs first, then the job columns are read by name. Any procedure whose
        /// rows go through this method must return all of these columns.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, RapidJob entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.VendorId = reader.GetInt32("vendor_id");
            // Both enums are cast straight from their integer ids. An id with no named member in
            // RapidStatus or RapidState still becomes an enum value rather than failing here.
            entity.Status = (RapidStatus)reader.GetInt32("rapid_status_id");
            entity.State = (RapidState)reader.GetInt32("rapid_state_id");
            entity.DataFileName = reader.GetString("data_file_name");
            entity.RuleFile = reader.GetString("rule_file");
            // Order comes from the column order_by, while GetRapidJobMaxOrder reads a column named
            // order from its own procedure.
            entity.Order = reader.GetInt32("order_by");
            entity.Emails = reader.GetString("emails");
            entity.IsError = reader.GetBoolean("is_error");
            entity.ErrorMessage = reader.GetString("error_message");
            entity.SiteId = reader.GetInt32("site_id");
            entity.IsWarning = reader.GetBoolean("is_warning");
            entity.WarningMessage = reader.GetString("warning_message");
        }

        /// <summary>
        /// This mirrors PopulateEntityFromReader: base parameters come first, then one input
        /// parameter per job column. The names match the reader's column names and carry no @
        /// prefix.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, RapidJob entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "vendor_id", DbType.Int32, entity.VendorId);
            // Enums are sent as their integer values, the same ids PopulateEntityFromReader casts
            // back.
            db.AddInParameter(command, "rapid_status_id", DbType.Int32, (int)entity.Status);
            db.AddInParameter(command, "rapid_state_id", DbType.Int32, (int)entity.State);
            db.AddInParameter(command, "data_file_name", DbType.String, entity.DataFileName);
            db.AddInParameter(command, "rule_file", DbType.String, entity.RuleFile);
            db.AddInParameter(command, "order_by", DbType.Int32, entity.Order);
            db.AddInParameter(command, "emails", DbType.String, entity.Emails);
            db.AddInParameter(command, "is_error", DbType.Boolean, entity.IsError);
            db.AddInParameter(command, "error_message", DbType.String, entity.ErrorMessage);
            db.AddInParameter(command, "site_id", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "is_warning", DbType.Boolean, entity.IsWarning);
            db.AddInParameter(command, "warning_message", DbType.String, entity.WarningMessage);
        }

        /// <summary>
        /// Returns the order value from the first row the procedure yields, or 0 when it yields no
        /// row, so an empty table reads as 0.
        /// </summary>
        public int GetRapidJobMaxOrder()
        {
            var db = DatabaseFactory.CreateDatabase();

            var dbCommand = db.GetStoredProcCommand("adminRapidJob_GetRapidJobMaxOrder");

            int maxOrder = 0;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                if (reader.Read())
                {
                    maxOrder = reader.GetInt32("order");
                }
            }
            return maxOrder;
        }

        /// <summary>
        /// Maps every returned row in the procedure's order. No rows gives an empty collection,
        /// never null.
        /// </summary>
        public RapidJobCollection GetQueuedRapidJobs()
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapidJob_GetQueuedRapidJobs");

            var collection = new RapidJobCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var entity = new RapidJob();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Unlike the collection getters, this returns null when the procedure yields no row, so
        /// callers must check for null. When several rows come back, only the first is mapped.
        /// </summary>
        public RapidJob ProcessQueuedRapidJobForProductionPush()
        {
            var db = DatabaseFactory.CreateDatabase();

            var dbCommand = db.GetStoredProcCommand("adminRapidJob_ProcessQueuedRapidJobForProductionPush");

            RapidJob entity = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                if (reader.Read())
                {
                    entity = new RapidJob();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Uses the same single-row pattern: the first row mapped to a job, or null when the
        /// procedure returns nothing.
        /// </summary>
        public RapidJob GetQueuedRapidJobForReporting()
        {
            var db = DatabaseFactory.CreateDatabase();

            var dbCommand = db.GetStoredProcCommand("adminRapidJob_GetQueuedRapidJobForReporting");

            RapidJob entity = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                if (reader.Read())
                {
                    entity = new RapidJob();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Uses the same single-row pattern, returning null when no cleanup row comes back.
        /// </summary>
        public RapidJob GetQueuedRapidCleanUpJob()
        {
            var db = DatabaseFactory.CreateDatabase();

            var dbCommand = db.GetStoredProcCommand("adminRapidJob_GetQueuedCleanupJob");

            RapidJob entity = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                if (reader.Read())
                {
                    entity = new RapidJob();
                    PopulateEntityFromReader(reader, entity);
                }
            }

            return entity;
        }

        /// <summary>
        /// Uses the same read-all pattern as GetQueuedRapidJobs and differs only in the procedure
        /// called. An empty result gives an empty collection.
        /// </summary>
        public RapidJobCollection GetReportRapidJobs()
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapidJob_GetReportRapidJobs");

            var collection = new RapidJobCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var entity = new RapidJob();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Read-all pattern again, for jobs the production-push procedure returns.
        /// </summary>
        public RapidJobCollection GetProductionPushRapidJobs()
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapidJob_GetProductionPushRapidJobs");

            var collection = new RapidJobCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var entity = new RapidJob();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Read-all pattern again, for jobs the cleanup procedure returns.
        /// </summary>
        public RapidJobCollection GetCleanUpRapidJobs()
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapidJob_GetCleanUpRapidJobs");

            var collection = new RapidJobCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var entity = new RapidJob();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Pages completed jobs: startIndex and endIndex bound the rows returned, and TotalCount on
        /// the result carries the full match count. Null filters are passed through as null
        /// parameters, so how a missing site, vendor or date narrows the result is decided by the
        /// procedure.
        /// </summary>
        public RapidJobCollection GetCompletedRapidJobs(int startIndex, int endIndex, int? siteId, int? vendorId, DateTime? fromDate, DateTime? toDate)
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapidJob_GetCompletedRapidJobs");
            db.AddInParameter(dbCommand, "startRowIndex", DbType.Int32, startIndex);
            db.AddInParameter(dbCommand, "endRowIndex", DbType.Int32, endIndex);
            db.AddInParameter(dbCommand, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            // DbType.Date sends only the date part, so any time of day in fromDate or toDate is
            // not passed on.
            db.AddInParameter(dbCommand, "fromDate", DbType.Date, fromDate);
            db.AddInParameter(dbCommand, "toDate", DbType.Date, toDate);
            // Size 4 matches a 32-bit integer output.
            db.AddOutParameter(dbCommand, "totalRowCount", DbType.Int32, 4);

            var collection = new RapidJobCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    var entity = new RapidJob();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            // This is read after the using block because the output value is only available once
            // the reader has closed. Example: if the procedure finds 57 matches and returns rows 1
            // to 20, the collection holds 20 jobs and TotalCount is 57.
            collection.TotalCount = (int)db.GetParameterValue(dbCommand, "totalRowCount");

            return collection;
        }

        /// <summary>
        /// Changes the status of one job by id without loading or saving the whole entity.
        /// </summary>
        public void UpdateJobStatus(int jobId, RapidStatus status)
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapidJob_UpdateRapidJobStatusById");
            db.AddInParameter(dbCommand, "rapid_status_id", DbType.Int32, status);
            db.AddInParameter(dbCommand, "id", DbType.Int32, jobId);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Sends only the job id and its new index. Any effect on the order of other jobs comes
        /// from the procedure.
        /// </summary>
        public void ReorderRapidJob(int jobId, int priority)
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapidJob_ReOrderJob");
            db.AddInParameter(dbCommand, "new_index", DbType.Int32, priority);
            db.AddInParameter(dbCommand, "job_id", DbType.Int32, jobId);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// The answer comes back in the boolean_val output parameter rather than a result set,
        /// which is why ExecuteNonQuery is enough.
        /// </summary>
        public bool IsIncompleteRapidJobs(int vendorId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapidJob_IsIncompleteRapidJobs");
            db.AddInParameter(dbCommand, "vendor_id", DbType.Int32, vendorId);
            db.AddOutParameter(dbCommand, "boolean_val", DbType.Boolean, 4);
            db.ExecuteNonQuery(dbCommand);

            // The unboxing cast expects the procedure to set boolean_val. A DBNull value here
            // would throw.
            return (bool)db.GetParameterValue(dbCommand, "boolean_val");
        }

        /// <summary>
        /// Follows the same output-flag pattern as IsIncompleteRapidJobs, keyed by job id. The
        /// result is whatever the procedure writes to boolean_val.
        /// </summary>
        public bool UnsheduleJobAndTasks(int jobId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("adminRapidJob_UnsheduleJobAndTasks");
            db.AddInParameter(dbCommand, "id", DbType.Int32, jobId);
            db.AddOutParameter(dbCommand, "boolean_val", DbType.Boolean, 4);
            db.ExecuteNonQuery(dbCommand);

            return (bool)db.GetParameterValue(dbCommand, "boolean_val");
        }
    }
}

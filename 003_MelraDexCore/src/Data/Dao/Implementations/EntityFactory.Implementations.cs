/*
 * Reads and writes page-view analytics rows through stored procedures, using the Enterprise
 * Library data block. ContentPageViewDao handles individual page-view rows and returns per-content
 * view counts for them. ContentPageViewSummaryDao keeps per-content view totals for each summary
 * type. Every custom method follows the same steps: create the default database, build a
 * stored-procedure command, add parameters, then either execute it or map each reader row onto an
 * entity. The id pair from GetContentPageViewBoundries has the same shape as the min and max id
 * parameters taken by the id-range count and summary-update methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Transactions;

using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Default Data Access class for ContentPageView entity.
    /// Uses MS Enterprise Library 
    /// </summary>
    public sealed class ContentPageViewDao
        : BaseDao<Entities.ContentPageView>, Interfaces.IContentPageViewDao
    {
        #region Stored procedure names
        /// <summary>
        /// Name of the stored procedure to insert a ContentPageView object.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            // Override of the BaseDao hook for inserts; unlike the admin methods below, it points
            // at a publicAnalytics procedure.
            get { return "publicAnalytics_AddContentPageView"; }
        }
        
        /// <summary>
        /// Name of the stored procedure to select a ContentPageView object.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicAnalytics_GetContentPageView"; }
        }

        /// <summary>
        /// Name of the stored procedure to delete a ContentPageView object.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Name of the stored procedure to update a ContentPageView object.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { throw new NotImplementedException(); }
        }
        #endregion

        /// <summary>
        /// Populate entity with the datat from the IDataReader.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader,
            Entities.ContentPageView entity)
        {
            // The base mapping runs first so that its fields are set before the page-view columns.
            // Only vendor_id is read as nullable here, so the other columns are read with the
            // plain getters.
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetInt32("site_id");
            entity.PageId = reader.GetInt32("page_id");
            entity.VendorId = reader.GetNullableInt32("vendor_id");
            entity.Timestamp = reader.GetDateTime("time_stamp");
            // Casting an int to an enum does not check that the value is a defined ContentType
            // member, so an unknown id is carried through as is.
            entity.ContentTypeId = (Entities.ContentType)reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.IP = reader.GetString("ip");
            // The address is read twice, once as text and once as a 64-bit number, and both are
            // kept on the entity.
            entity.IPNumeric = reader.GetInt64("ip_numeric");
        }

        protected override void PopulateParametersFromEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbCommand command, Entities.ContentPageView entity)
        {
            // Base parameters are added first. Then each field is sent under its snake_case column
            // name, the same names PopulateEntityFromReader reads.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "site_id", System.Data.DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "page_id", System.Data.DbType.Int32, entity.PageId);
            // VendorId is nullable, matching the nullable read of vendor_id above.
            db.AddInParameter(command, "vendor_id", System.Data.DbType.Int32, entity.VendorId);
            // The enum value goes in as is and is tagged DbType.Int32, while the summary DAO casts
            // to int first.
            db.AddInParameter(command, "content_type_id", System.Data.DbType.Int32, entity.ContentTypeId);
            db.AddInParameter(command, "content_id", System.Data.DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "ip", System.Data.DbType.String, entity.IP);
            db.AddInParameter(command, "ip_numeric", System.Data.DbType.Int64, entity.IPNumeric);
        }

        #region Custom Methods

        public Collections.ContentPageViewCollection
            GetContentPageViewListByVendorAndDateRange(int vendorId, DateTime fromDate, DateTime toDate)
        {
            // CreateDatabase with no name returns the default database from configuration. Every
            // custom method in both classes starts this way.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "publicAnalytics_GetContentPageViewListByDateRangeByVendor");

            database.AddInParameter(command, "vendorId", System.Data.DbType.Int32, vendorId);
            database.AddInParameter(command, "fromDate", System.Data.DbType.DateTime, fromDate);
            // Both dates go to the procedure unchanged; any range logic lives in the procedure.
            database.AddInParameter(command, "todate", System.Data.DbType.DateTime, toDate);

            Collections.ContentPageViewCollection collection =
                new Collections.ContentPageViewCollection();

            // The reader is wrapped in NullableDataReader so that the named getters are available.
            // The using block disposes the wrapper once the loop ends.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // One new entity is added per row, so no rows gives an empty collection, not null.
                while (reader.Read())
                {
                    Entities.ContentPageView entity = new Entities.ContentPageView();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Same read loop as the vendor query, but the content is selected by type and id, and the
        /// date bounds are nullable.
        /// </summary>
        public Collections.ContentPageViewCollection GetContentPageViewListContentTypeContentIdDateRange(Entities.ContentType contentType,
            Int32 contentId,Nullable<DateTime> fromDate, Nullable<DateTime> toDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "publicAnalytics_GetContentPageViewListContentTypeContentIdDateRange");

            // The enum is cast to int so that the procedure receives the numeric content type id.
            database.AddInParameter(command, "contentTypeId", System.Data.DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", System.Data.DbType.Int32, contentId);
            // A null fromDate or toDate is passed as it stands, leaving open bounds to the
            // procedure.
            database.AddInParameter(command, "fromDate", System.Data.DbType.DateTime, fromDate);
            database.AddInParameter(command, "todate", System.Data.DbType.DateTime, toDate);

            Collections.ContentPageViewCollection collection =
                new Collections.ContentPageViewCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Entities.ContentPageView entity = new Entities.ContentPageView();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }



        /// <summary>
        /// Delete content page view list history
        /// </summary>
        public void DeleteContentPageViewListBySiteId(int siteId)
        {
            // Runs one delete for the site and returns nothing. No row count is read back.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_DeleteContentPageViewBySiteIdList");

             database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Get site, content type, content id and view count
        /// </summary>
        public Collections.ContentPageViewCountCollection GetContentPageViewCount(int? siteId, Entities.ContentPageViewSummaryType summaryType, 
            DateTime currentDate, int startIndex, int endIndex)
        {
            // The summary type is sent as its int value. startIndex and endIndex are passed
            // through unchecked for paging in the procedure.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_GetContentPageViewCountList");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "currentDate", System.Data.DbType.DateTime, currentDate);
            database.AddInParameter(command, "summaryType", System.Data.DbType.Int32, (int)summaryType);
            database.AddInParameter(command, "startIndex", System.Data.DbType.Int32, startIndex);
            database.AddInParameter(command, "endIndex", System.Data.DbType.Int32, endIndex);
           
            Collections.ContentPageViewCountCollection collection =
                new Collections.ContentPageViewCountCollection();

            // The rows are mapped by hand rather than through PopulateEntityFromReader, because
            // ContentPageViewCount is a different entity with only these four columns.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Entities.ContentPageViewCount entity = new Entities.ContentPageViewCount();
                    entity.SiteId = reader.GetInt32("site_id");
                    // The same unchecked enum cast as in the page-view mapping.
                    entity.ContentType = (Entities.ContentType)reader.GetInt32("content_type_id");
                    entity.ContentId = reader.GetInt32("content_id");
                    entity.Views = reader.GetInt32("views");
                    collection.Add(entity);
                }
            }
            // An empty collection is returned when the procedure yields no rows.
            return collection;


        }

        /// <summary>
        /// Get list of content page view count of new items
        /// </summary>
        public Collections.ContentPageViewCountCollection GetNewContentViewCount(int? siteId, int batchSize, DateTime summaryStartTime)
        {
            // This variant selects counts by a start time and limits each call to batchSize rows
            // through the procedure.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_GetContentPageViewCountNewList");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "batchSize", System.Data.DbType.Int32, batchSize);
            // summaryStartTime is passed as a plain DateTime, so the caller must supply it; there
            // is no default.
            database.AddInParameter(command, "summaryStartTime", System.Data.DbType.DateTime, summaryStartTime);            

            Collections.ContentPageViewCountCollection collection =
                new Collections.ContentPageViewCountCollection();

            // Same four-column mapping as GetContentPageViewCount above.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Entities.ContentPageViewCount entity = new Entities.ContentPageViewCount();
                    entity.SiteId = reader.GetInt32("site_id");
                    entity.ContentType = (Entities.ContentType)reader.GetInt32("content_type_id");
                    entity.ContentId = reader.GetInt32("content_id");
                    entity.Views = reader.GetInt32("views");
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Gets list of none tracked content page view count from the content summary table
        /// </summary>
        public Collections.ContentPageViewCountCollection GetNoneTrackedViewCountList(int? siteId, int batchSize)
        {
            // Takes only a site and a batch size; the result mapping matches the other count
            // methods.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_GetContentPageViewCountNoneTrackedList");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "batchSize", System.Data.DbType.Int32, batchSize);

            Collections.ContentPageViewCountCollection collection =
                new Collections.ContentPageViewCountCollection();

            // One ContentPageViewCount is built per returned row.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Entities.ContentPageViewCount entity = new Entities.ContentPageViewCount();
                    entity.SiteId = reader.GetInt32("site_id");
                    entity.ContentType = (Entities.ContentType)reader.GetInt32("content_type_id");
                    entity.ContentId = reader.GetInt32("content_id");
                    entity.Views = reader.GetInt32("views");
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Deletes page views for a site and a cutoff date. siteId is nullable and is handed to the
        /// procedure as is.
        /// </summary>
        public void DeleteContentPageViews(int? siteId, DateTime createdDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_DeleteContentPageViewBySiteIdCreatedList");
            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "createdDate", System.Data.DbType.DateTime, createdDate);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// The whole address list goes in as one string parameter and is not parsed or split here.
        /// </summary>
        public void DeleteInternalContentPageViews(string ipAddressList)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_DeleteInternalContentPageViews");
            database.AddInParameter(command, "internalIpAddressList", System.Data.DbType.String, ipAddressList);
            database.ExecuteNonQuery(command);

        }

        /// <summary>
        /// Returns a start and end page-view id for a site and date window, for use as the min and
        /// max ids of the id-range methods.
        /// </summary>
        public Tuple<int,int> GetContentPageViewBoundries(int siteId, DateTime startDate, DateTime endDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_GetContentPageViewBoundriesForSite");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "startDate", System.Data.DbType.DateTime, startDate);
            database.AddInParameter(command, "endDate", System.Data.DbType.DateTime, endDate);
            // The timeout is raised to 60 seconds for this query alone.
            command.CommandTimeout = 60;

            // Both ids default to 0, so a query that returns no row yields (0, 0).
            int startIdOut = 0;
            int endIdOut = 0;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // Only the first row is read. A null start_id or end_id becomes 0. For example,
                // start_id 120 with a null end_id gives (120, 0).
                if (reader.Read())
                {
                    startIdOut = reader.GetNullableInt32("start_id") ?? 0;
                    endIdOut = reader.GetNullableInt32("end_id") ?? 0;
                }
            }

            // Item1 holds the start id and Item2 the end id.
            return new Tuple<int,int>(startIdOut, endIdOut);
        }

        /// <summary>
        /// Overload keyed by a page-view id range instead of a date. Unlike the other count
        /// methods, it also reads each row's content_page_view_id.
        /// </summary>
        public Collections.ContentPageViewCountCollection GetContentPageViewCount(int siteId, int minContentPageViewId, int maxContentPageViewId, int batchSize)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_GetContentPageViewCountAfterIdList");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "minContentPageViewId", System.Data.DbType.Int32, minContentPageViewId);
            database.AddInParameter(command, "maxContentPageViewId", System.Data.DbType.Int32, maxContentPageViewId);
            database.AddInParameter(command, "batchSize", System.Data.DbType.Int32, batchSize);

            // The collection starts empty and gains one entry per row.
            Collections.ContentPageViewCountCollection collection = new Collections.ContentPageViewCountCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Entities.ContentPageViewCount entity = new Entities.ContentPageViewCount();
                    entity.SiteId = reader.GetInt32("site_id");
                    entity.ContentType = (Entities.ContentType)reader.GetInt32("content_type_id");
                    entity.ContentId = reader.GetInt32("content_id");
                    entity.Views = reader.GetInt32("views");
                    // Only this overload sets ContentPageViewId, so a caller can see which
                    // page-view id each count row came from.
                    entity.ContentPageViewId = reader.GetInt32("content_page_view_id");
                    collection.Add(entity);
                }
            }
            return collection;
        }



        #endregion
    }
    /// <summary>
    /// Default Data Access class for ContentPageViewSummary entity.
    /// Uses MS Enterprise Library 
    /// </summary>
    public sealed class ContentPageViewSummaryDao
        : BaseDao<Entities.ContentPageViewSummary>, Interfaces.IContentPageViewSummaryDao
    {
        #region Stored procedure names
        /// <summary>
        /// Name of the stored procedure to insert a ContentPageViewSummary object.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            // Unlike ContentPageViewDao, this class supplies names for all four base operations.
            get { return "adminAnalytics_AddContentPageViewSummary"; }
        }
        
        /// <summary>
        /// Name of the stored procedure to select a ContentPageViewSummary object.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "adminAnalytics_GetContentPageViewSummaryDetail"; }
        }

        /// <summary>
        /// Name of the stored procedure to delete a ContentPageViewSummary object.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminAnalytics_DeleteContentPageViewSummary"; }
        }
        /// <summary>
        /// Name of the stored procedure to update a ContentPageViewSummary object.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminAnalytics_UpdateContentPageViewSummary"; }
        }
        #endregion
        /// <summary>
        /// Populate entity with the datat from the IDataReader.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader,
            Entities.ContentPageViewSummary entity)
        {
            // The base mapping runs first. Here site_id is the nullable column, and the other
            // columns use the plain getters.
            base.PopulateEntityFromReader(reader, entity);
            // Both the summary type and the content type are unchecked int-to-enum casts.
            entity.SummaryType = (Entities.ContentPageViewSummaryType)reader.GetInt32("summary_type_id");
            entity.SiteId = reader.GetNullableInt32("site_id");
            entity.ContentType = (Entities.ContentType)reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.Views = reader.GetInt32("views");

            
        }

        protected override void PopulateParametersFromEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbCommand command, Entities.ContentPageViewSummary entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // Parameter names are camelCase here, while the reader columns are snake_case. Both
            // enums are cast to int explicitly.
            db.AddInParameter(command, "summaryTypeId", System.Data.DbType.Int32, (int)entity.SummaryType);
            // SiteId is nullable and is sent as is.
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "contentTypeId", System.Data.DbType.Int32, (int)entity.ContentType);
            db.AddInParameter(command, "contentId", System.Data.DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "views", System.Data.DbType.Int32, entity.Views);


            
        }
        #region Custom methods
        /// <summary>
        /// Deletes content page view summaries by summary type
        /// </summary>
        public void DeleteContentViewSummaries(int? siteId,  Entities.ContentPageViewSummaryType summaryType, int batchSize)
        {
            // Starting at 1 guarantees the loop runs the procedure at least once.
            int rowsAffected = 1;
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_DeleteContentPageViewSummaryBySummaryTypeList");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "summaryTypeId", System.Data.DbType.Int32, (int)summaryType);
            database.AddInParameter(command, "batchSize", System.Data.DbType.Int32, batchSize);
            // rowCount is an output parameter that the procedure fills with the number of rows
            // handled in the current call.
            database.AddOutParameter(command, "rowCount", System.Data.DbType.Int32, 0);

            // The same command, with the same parameters, is run again until a call reports 0. For
            // example, with batchSize 1000 and 2350 matching rows, the calls report 1000, 1000,
            // 350 and then 0, so there are four executions.
            while (rowsAffected > 0)
            {
                database.ExecuteNonQuery(command);
                // The output value is unboxed straight to int on each pass.
                rowsAffected = (int)database.GetParameterValue(command, "rowCount");

            }            
        }

        /// <summary>
        /// Gets content page summary
        /// </summary>
        public Entities.ContentPageViewSummary GetContentViewSummary(int siteId, Entities.ContentType contentType, int contentId,
            Entities.ContentPageViewSummaryType summaryType)
        {
            // Looks up the single summary for one site, content item and summary type.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_GetContentPageViewSummaryByContentTypeContentIdSummaryTypeDetail");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "contentTypeId", System.Data.DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", System.Data.DbType.Int32, contentId);
            database.AddInParameter(command, "summaryTypeId", System.Data.DbType.Int32, (int)summaryType);

            // Stays null when the procedure returns no row, so callers must check for null.
            Entities.ContentPageViewSummary entity = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // Only the first row is mapped; any further rows are ignored.
                if (reader.Read())
                {
                    entity = new Entities.ContentPageViewSummary();
                    PopulateEntityFromReader(reader, entity);
                }
            }          
            return entity;       
        }

        /// <summary>
        /// Gets content page summary
        /// </summary>
        public Collections.ContentPageViewSummaryCollection GetContentViewSummaries(Entities.ContentType contentType, int contentId,
        Entities.ContentPageViewSummaryType summaryType)
        {
            // Unlike GetContentViewSummary, no site is passed, so rows can come back for several
            // sites.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "publicAnalytics_GetContentPageViewSummaryByContentTypeContentIdSummaryTypeList");

            database.AddInParameter(command, "contentTypeId", System.Data.DbType.Int32, (int)contentType);
            database.AddInParameter(command, "contentId", System.Data.DbType.Int32, contentId);
            database.AddInParameter(command, "summaryTypeId", System.Data.DbType.Int32, (int)summaryType);

            // The collection starts empty, so the method never returns null.
            Collections.ContentPageViewSummaryCollection collection = new Collections.ContentPageViewSummaryCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                // Every row returned is read, so the collection holds one entry per summary row.
                while (reader.Read())
                {
                    Entities.ContentPageViewSummary entity = new Entities.ContentPageViewSummary();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Delete content page view list history
        /// </summary>
        public void DeleteContentViewSummaryListBySiteId(int siteId)
        {
            // Deletes the summaries for a site in one call, with no batching and no row count.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_DeleteContentPageViewSummaryBySiteIdList");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);

            database.ExecuteNonQuery(command);

        }

        /// <summary>
        /// Update content view summaries with the views from the
        /// ContentPageView table.
        /// </summary>
        /// <param name="siteId">
        /// Site to process.
        /// </param>
        /// <param name="summaryType">
        /// Summary period to update views for.
        /// </param>
        /// <param name="batchSize">
        /// Size of the batch to process.
        /// </param>
        /// <returns>
        /// The latest ContentPageView.Id processed.
        /// </returns>
        public int UpdateContentViewSummaryList(int siteId, int minContentPageViewId, int maxContentPageViewId,Entities.ContentPageViewSummaryType summaryType, int batchSize)
        {
            // Runs one batch update over the given page-view id range and returns the last
            // processed id that the procedure reports.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_UpdateContentPageViewSummaryList");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "minContentPageViewId", System.Data.DbType.Int32, minContentPageViewId);
            database.AddInParameter(command, "maxContentPageViewId", System.Data.DbType.Int32, maxContentPageViewId);
            // Unlike the all-time variant below, this one passes the summary type to the
            // procedure.
            database.AddInParameter(command, "summaryTypeId", System.Data.DbType.Int32, (int)summaryType);
            database.AddInParameter(command, "batchSize", System.Data.DbType.Int32, batchSize);
            // sizeof(int) is 4, the byte size given for the output parameter.
            database.AddOutParameter(command, "lastProcessedContentPageViewId", System.Data.DbType.Int32, sizeof(int));
            // lastId is 0 unless the procedure returns a value.
            Int32 lastId = 0;
            


            // A single execution. Any looping over batches is left to the caller, which can feed
            // the returned id back in.
            database.ExecuteNonQuery(command);

            object result = database.GetParameterValue(command, "lastProcessedContentPageViewId");

            // A null or DBNull output leaves lastId at 0, so 0 also means no id was reported.
            if (result != null && !(result is DBNull))
            {
                lastId = (Int32)result;
            }

            return lastId;
        }

        /// <summary>
        /// Update content view summaries with the views from the
        /// ContentPageView table.
        /// </summary>
        /// <param name="siteId">
        /// Site to process.
        /// </param>
        /// <param name="batchSize">
        /// Size of the batch to process.
        /// </param>
        /// <returns>
        /// The latest ContentPageView.Id processed.
        /// </returns>
        public int UpdateAllTimeContentViewSummaryList(int siteId, int minContentPageViewId, int maxContentPageViewId, int batchSize)
        {
            // Same steps as UpdateContentViewSummaryList, but through the all-time procedure and
            // without a summary type parameter.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_UpdateContentPageViewSummaryAllTimeList");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "minContentPageViewId", System.Data.DbType.Int32, minContentPageViewId);
            database.AddInParameter(command, "maxContentPageViewId", System.Data.DbType.Int32, maxContentPageViewId);
            database.AddInParameter(command, "batchSize", System.Data.DbType.Int32, batchSize);
            // Output parameter with size 4 bytes (sizeof(int)).
            database.AddOutParameter(command, "lastProcessedContentPageViewId", System.Data.DbType.Int32, sizeof(int));
            Int32 lastId = 0;
            


            database.ExecuteNonQuery(command);

            object result = database.GetParameterValue(command, "lastProcessedContentPageViewId");

            // The same null and DBNull guard, with 0 as the fallback.
            if (result != null && !(result is DBNull))
            {
                lastId = (Int32)result;
            }

            return lastId;
        }

        /// <summary>
        /// Gets content page summary
        /// </summary>
        public Entities.ContentPageViewSummary GetLastUpdatedContentViewSummary(int siteId, Entities.ContentPageViewSummaryType summaryType)
        {
            // Fetches one summary for a site and summary type through the procedure ordered by
            // last modification.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminAnalytics_GetContentPageViewSummaryByLastModified");

            database.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            database.AddInParameter(command, "summaryTypeId", System.Data.DbType.Int32, (int)summaryType);


            // Null when no row matches; only the first row is mapped.
            Entities.ContentPageViewSummary entity = null;

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    entity = new Entities.ContentPageViewSummary();
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }

        /// <summary>
        /// Gets a collection of ContentPageViewSummary entities where
        /// the Id matches those in the passed string.
        /// </summary>
        public Dictionary<Int32, Entities.ContentPageViewSummary> 
            GetContentViewsOfContentIds(string contentIds, 
            Entities.ContentPageViewSummaryType summaryType, 
            Entities.ContentType contentType)
        {
            // Returns summaries keyed by content id for a set of ids passed in one string.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminPlatform_GetContentViewsOfContentIds");
            // contentIds is passed as one string and not parsed here; its format must be what the
            // procedure expects.
            database.AddInParameter(command, "contentIds",
                System.Data.DbType.String, contentIds);
            database.AddInParameter(command, "summaryType",
                System.Data.DbType.Int32, (int)summaryType);
            database.AddInParameter(command, "contentType",
                System.Data.DbType.Int32, (int)contentType);

            Dictionary<Int32, Entities.ContentPageViewSummary> dictionary = 
                new Dictionary<Int32, Entities.ContentPageViewSummary>();

            // Each row is mapped through PopulateEntityFromReader, then stored under its content
            // id.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {

                    Entities.ContentPageViewSummary entity = new Entities.ContentPageViewSummary();
                    PopulateEntityFromReader(reader, entity);
                    // content_id is read again from the same row to use as the key; it is the same
                    // value the entity's ContentId was set from.
                    Int32 id = reader.GetInt32("content_id");
                    // The indexer overwrites rather than throws, so if two rows share a content
                    // id, the later row replaces the earlier one.
                    dictionary[id] = entity;
                }
            }
            // Ids with no matching row are simply missing from the dictionary, so look them up
            // with TryGetValue or ContainsKey.
            return dictionary;
        }

        #endregion
    }
}

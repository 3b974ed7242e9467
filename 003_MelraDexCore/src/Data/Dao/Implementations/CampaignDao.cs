/*
 * Reads and writes campaign rows through stored procedures using the Enterprise Library Data
 * block. The four procedure-name overrides and the two populate methods supply the
 * campaign-specific parts to BaseDao<Campaign>: one turns an entity into named command parameters,
 * the other turns a result row into an entity. Most query methods follow one pattern: obtain the
 * default Database, build a stored-procedure command, add parameters, run a reader wrapped in
 * NullableDataReader, and map each row through PopulateEntityFromReader into a CampaignCollection.
 * Several queries also read a totalCount output parameter once the reader is disposed. The class
 * holds no fields, so calls share no state apart from the database itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// None of the methods below store anything on the instance; each builds its own Database and
    /// DbCommand, so the methods can be called in any order and one call's parameters never leak
    /// into another's.
    /// </summary>
    public sealed class CampaignDao : BaseDao<Campaign>, ICampaignDao, IDao<Campaign>
    {
        #region Overrides of BaseDao<Campaign>

        /// <summary>
        /// Convenient method to return the stored procedure name for the insert stored procedure
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            // The four overrides hand BaseDao<Campaign> the insert, select, update and delete
            // procedure names for this entity; each is a fixed string, so renaming a procedure in
            // the database means changing the matching literal here.
            get { return "adminBulkEmail_AddCampaign"; }
        }

        /// <summary>
        /// Convenient method to return the stored procedure name for the select stored procedure
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "adminBulkEmail_GetCampaignDetail"; }
        }

        /// <summary>
        /// Convenient method to return the stored procedure name for the update stored procedure
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminBulkEmail_UpdateCampaign"; }
        }

        /// <summary>
        /// Convenient method to return the stored procedure name for the delete stored procedure
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminBulkEmail_DeleteCampaign"; }
        }

        /// <summary>
        /// Populates the command parameters from the entity.
        /// </summary>
        /// <param name="db">The database reference</param>
        /// <param name="command">The command</param>
        /// <param name="entity">The entity to read the values from</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Campaign entity)
        {
            // The base parameters are added first, then the campaign fields; each parameter is
            // bound by the name the procedure declares, and nothing in C# checks these strings
            // against the procedure, so a misspelt name only shows up when the command runs.
            base.PopulateParametersFromEntity(db, command, entity);

            // Parameter names here are camelCase while PopulateEntityFromReader reads snake_case
            // columns, so adding a campaign field means adding it in both methods under the two
            // spellings, for example siteId here and site_id there.
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "campaignTypeId", DbType.Int32, entity.CampaignTypeId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "fromName", DbType.String, entity.FromName);
            db.AddInParameter(command, "fromEmail", DbType.String, entity.FromEmail);
            db.AddInParameter(command, "subject", DbType.String, entity.Subject);
            db.AddInParameter(command, "preheaderText", DbType.String, entity.PreHeaderText);
            db.AddInParameter(command, "private", DbType.Boolean, entity.Private);
            db.AddInParameter(command, "htmlTemplateId", DbType.Int32, entity.HtmlTemplateId);
            db.AddInParameter(command, "textTemplateId", DbType.Int32, entity.TextTemplateId);
            // Status and NotifiedStatus are boxed CampaignStatus values sent under DbType.Int32;
            // PopulateEntityFromReader casts the stored int back to the enum, so the two sides
            // round-trip through the enum's underlying number.
            db.AddInParameter(command, "status", DbType.Int32, entity.Status);
            db.AddInParameter(command, "notifiedStatus", DbType.Int32, entity.NotifiedStatus);
            db.AddInParameter(command, "sentEmailReminder", DbType.Boolean, entity.SentEmailReminder);
            db.AddInParameter(command, "providerCampaignId", DbType.String, entity.ProviderCampaignId);
            // The deployed, scheduled and rescheduled dates and the lock timestamp are sent as
            // DateTime and keep their time.
            db.AddInParameter(command, "campaignDeployedDate", DbType.DateTime, entity.CampaignDeployedDate);
            db.AddInParameter(command, "campaignScheduledDate", DbType.DateTime, entity.CampaignScheduledDate);
            db.AddInParameter(command, "specialComments", DbType.String, entity.SpecialComments);
            db.AddInParameter(command, "campaignRescheduledDate", DbType.DateTime, entity.CampaignRescheduledDate);
            // The property CappedRecipients is sent as recipientsCapped and read back from
            // recipients_capped, so the word order differs between the entity, the parameter and
            // the column; searching for one spelling will not find the others.
            db.AddInParameter(command, "recipientsCapped", DbType.Int32, entity.CappedRecipients);
            // Locked and LockedTimestamp are written as two independent values, so whatever
            // timestamp the entity carries is sent whether Locked is true or false.
            db.AddInParameter(command, "locked", DbType.Boolean, entity.Locked);
            db.AddInParameter(command, "lockedTimestamp", DbType.DateTime, entity.LockedTimestamp);
            db.AddInParameter(command, "errorState", DbType.Boolean, entity.ErrorState);
        }

        /// <summary>
        /// Populates the entity from the reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="entity">The entity.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Campaign entity)
        {
            // Base columns are mapped first, then each campaign column by name. Most query methods
            // route every row through here, so the columns named below are the result shape those
            // procedures share; renaming a column means changing it here and in every procedure
            // whose rows feed this method.
            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetInt32("site_id");
            entity.CampaignTypeId = reader.GetInt32("campaign_type_id");
            entity.Name = reader.GetString("name");
            entity.FromName = reader.GetString("from_name");
            entity.FromEmail = reader.GetString("from_email");
            entity.Subject = reader.GetString("subject");
            entity.PreHeaderText = reader.GetString("preheader_text");
            entity.Private = reader.GetBoolean("private");
            entity.HtmlTemplateId = reader.GetInt32("html_template_id");
            // Of the two template ids only text_template_id uses the nullable getter, so a
            // campaign can come back with no text template while HtmlTemplateId is always read as
            // a plain int.
            entity.TextTemplateId = reader.GetNullableInt32("text_template_id");
            // The plain cast does not check that the number is a defined CampaignStatus member; a
            // stored value such as 7 with no matching member still yields (CampaignStatus)7, so
            // code that switches on Status or NotifiedStatus should allow for unnamed values.
            entity.Status = (CampaignStatus)reader.GetInt32("status");
            entity.NotifiedStatus = (CampaignStatus)reader.GetInt32("notified_status");
            entity.SentEmailReminder = reader.GetBoolean("sent_email_reminder");
            entity.ProviderCampaignId = reader.GetString("provider_campaign_id");
            // The deployed, scheduled and rescheduled dates and the lock timestamp are the only
            // DateTime columns, and all four use the nullable getter, so an unscheduled or
            // never-deployed campaign keeps null instead of a default date.
            entity.CampaignDeployedDate = reader.GetNullableDateTime("campaign_deployed_date");
            entity.CampaignScheduledDate = reader.GetNullableDateTime("campaign_scheduled_date");
            entity.SpecialComments = reader.GetString("special_comments");
            entity.CampaignRescheduledDate = reader.GetNullableDateTime("campaign_rescheduled_date");
            entity.CappedRecipients = reader.GetInt32("recipients_capped");
            entity.Locked = reader.GetBoolean("locked");
            entity.LockedTimestamp = reader.GetNullableDateTime("locked_timestamp");
            entity.ErrorState = reader.GetBoolean("error_state");
        }

        #endregion

        /// <summary>
        /// Deletes the campaigns.
        /// </summary>
        /// <param name="siteId">The site id</param>
        public void DeleteCampaigns(int siteId)
        {
            // Sends a single siteId to the procedure and reads no rows; the affected-row count
            // returned by ExecuteNonQuery is discarded, so the caller cannot tell from this method
            // whether any campaign was removed.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_DeleteCampaignBySiteIdList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command1);
        }

        /// <summary>
        /// Gets the campaigns.
        /// </summary>
        public CampaignCollection GetCampaigns(CampaignListQueryParameter parameters)
        {
            // The builder turns the parameter object into SQL text; this method applies no
            // filtering of its own and only forwards that text, so every filter, sort and page
            // rule lives in CampaignListQueryBuilder.
            var campaignListQueryBuilder = new CampaignListQueryBuilder(parameters);
            string query = campaignListQueryBuilder.GenerateGetCampaignsQuery();

            Database database = DatabaseFactory.CreateDatabase();
            // The generated text travels as a string parameter, and the rows that come back are
            // mapped with PopulateEntityFromReader, so the builder's SELECT must yield every
            // column that method reads.
            DbCommand command1 = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
            database.AddInParameter(command1, "query", DbType.String, query);
            // totalCount is declared as an output parameter before execution so its value can be
            // read from the same command afterwards.
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 4);

            CampaignCollection campaigns = new CampaignCollection();
            // Each row becomes a new Campaign added in reader order; an empty result leaves an
            // empty collection rather than null.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    Campaign campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }

            // Read after the using block on purpose: with ADO.NET data readers, output parameter
            // values are only filled in once the reader has been closed, so reading it inside the
            // loop would not see the count. The cast assumes the procedure set the value; a DBNull
            // there would throw InvalidCastException.
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");
            return campaigns;
        }

        #region GetCampaigns

        public CampaignCollection GetCampaigns(int siteId, CampaignStatus? filterCampaignStatus, int filterBulkEmailTypeId, bool? isPrivate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // This query has no paging and no total count; every row the procedure returns is
            // loaded into the collection at once.
            DbCommand command1 = database.GetStoredProcCommand("publicBulkEmail_GetCampaignBySiteIdStatusAndBulkEmailTypeList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            // isPrivate is passed as is, so a null bool? reaches the procedure as a null value and
            // true or false as that flag.
            database.AddInParameter(command1, "isPrivate", DbType.Boolean, isPrivate);
            // Reading Value on an empty nullable throws, so the branch chooses between the enum's
            // number and null; either way statusId is added, keeping the same parameter list for
            // the procedure in both cases.
            if (filterCampaignStatus.HasValue)
            {
                database.AddInParameter(command1, "statusId", DbType.Int32, (int)filterCampaignStatus.Value);
            }
            else
            {
                database.AddInParameter(command1, "statusId", DbType.Int32, null);
            }
            // bulkEmailTypeId has no null form here; it is always sent as an int, zero included.
            database.AddInParameter(command1, "bulkEmailTypeId", DbType.Int32, filterBulkEmailTypeId);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    Campaign campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }

            // TotalCount is not assigned in this method, so it keeps whatever CampaignCollection
            // starts with.
            return campaigns;
        }

        public CampaignCollection GetCampaigns(int? siteId, int startRowIndex, int endRowIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Pages by start and end row index rather than page size and index; a null siteId is
            // passed on unchanged, and no total count is read back.
            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_GetCampaignBySiteIdPageList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command1, "startRowIndex", DbType.Int32, startRowIndex);
            database.AddInParameter(command1, "endRowIndex", DbType.Int32, endRowIndex);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    Campaign campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }

            return campaigns;
        }

        /// <summary>
        /// Returns one int per row in the order the procedure yields them; nothing here sorts or
        /// removes duplicates, and a site with no rows gives an empty list.
        /// </summary>
        public List<int> GetCampaignYears(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_GetCampaignCreatedYearList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);

            List<int> campaignYears = new List<int>();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    // Only campaign_year is read, so this procedure does not need to return the
                    // full column set that PopulateEntityFromReader expects.
                    int year = reader.GetInt32("campaign_year");
                    campaignYears.Add(year);
                }
            }

            return campaignYears;
        }
        #endregion

        #region GetCampaignsBySiteIdCampaignTypeIdPageList

        /// <summary>
        /// Gets the campaigns by site ID
        /// </summary>
        /// <param name="siteId">The site ID</param>
        /// <param name="campaignTypeId">The campaign type id</param>
        /// <param name="startRowIndex">Start row index</param>
        /// <param name="endRowIndex">End row index</param>
        /// <param name="sortBy">Sort by</param>
        /// <param name="sortOrder">Sort order</param>
        /// <returns>A collection of campaigns</returns>
        public CampaignCollection GetCampaigns(int siteId, int? campaignTypeId, int startRowIndex, int endRowIndex, string sortBy, string sortOrder)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Same row-index paging as the previous overload, but with a nullable campaign type
            // filter, sort options and a total count.
            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_GetCampaignBySiteIdCampaignTypeIdPageList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command1, "campaignTypeId", DbType.Int32, campaignTypeId);
            database.AddInParameter(command1, "startRowIndex", DbType.Int32, startRowIndex);
            database.AddInParameter(command1, "endRowIndex", DbType.Int32, endRowIndex);
            // sortBy and sortOrder are forwarded as plain strings; which values are accepted and
            // how they order the rows is decided by the procedure.
            database.AddInParameter(command1, "sortBy", DbType.String, sortBy);
            database.AddInParameter(command1, "sortOrder", DbType.String, sortOrder);
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 0);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }
            // As in the other paged queries, the count is read only after the reader has been
            // closed; callers can divide it by their page size to get the number of pages.
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");

            return campaigns;
        }

        public CampaignCollection GetCampaignsByBulkEmailTypeAndSortingFilteringParameters(string bulkEmailTypeIds, 
            CampaignArchiveListSortBy sortBy, 
            CampaignArchiveListSortOrder sortOrder, 
            bool isUserSpecific,
            int startIndex,
            int endIndex,
            int userId,
            int? campaignTypeId,
            DateTime? startDate,
            DateTime? endDate,
            string campaignName)
        {
            Database database = DatabaseFactory.CreateDatabase();

            // Empty strings, not null, represent an absent date bound, so the procedure always
            // receives a string for both startDate and endDate.
            string dateStartString = string.Empty;
            string dateEndString = string.Empty;
            // Only the date part is sent, as a four-digit year, two-digit month and two-digit day;
            // a start at 23:59 and one at 00:00 on the same day give the same string. The
            // invariant culture keeps the digits and separators fixed whatever the thread culture
            // is.
            const string dateFomat = "yyyy-MM-dd";
            if(startDate.HasValue)
            {
                dateStartString = startDate.Value.ToString(dateFomat, CultureInfo.InvariantCulture);
            }
            if(endDate.HasValue)
            {
                dateEndString = endDate.Value.ToString(dateFomat, CultureInfo.InvariantCulture);
            }

            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_GetCampaignsByBulkEmailTypeUserIdPagingAndSortingFilteringParametersList");
            // bulkEmailTypeIds is forwarded unchanged as one string; any list format inside it is
            // left to the caller and the procedure.
            database.AddInParameter(command1, "bulkEmailTypeIds", DbType.String, bulkEmailTypeIds);
            database.AddInParameter(command1, "sortBy", DbType.Int32, sortBy);
            database.AddInParameter(command1, "sortOrder", DbType.Int32, (int)sortOrder);
            database.AddInParameter(command1, "isUserSpecific", DbType.Boolean, isUserSpecific);
            database.AddInParameter(command1, "startRowIndex", DbType.Int32, startIndex);
            database.AddInParameter(command1, "endRowIndex", DbType.Int32, endIndex);
            // userId is sent on every call, including when isUserSpecific is false.
            database.AddInParameter(command1, "userId", DbType.Int32, userId);
            database.AddInParameter(command1, "campaignTypeId", DbType.Int32, campaignTypeId);
            // The dates go as strings here, unlike GetFilteredVendorRelatedCampaigns, which sends
            // DateTime values with their time of day.
            database.AddInParameter(command1, "startDate", DbType.String, dateStartString);
            database.AddInParameter(command1, "endDate", DbType.String, dateEndString);
            database.AddInParameter(command1, "campaignName", DbType.String, campaignName);
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 0);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }
            // The total is read after the reader has been disposed, for the same output-parameter
            // reason as in the other paged queries.
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");

            return campaigns;
        }

        #endregion

        /// <summary>
        /// Gets the campaigns by site and status.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="status">The status.</param>
        public CampaignCollection GetCampaignsBySiteAndStatus(int siteId, CampaignStatus status)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_GetCampaignBySiteIdAndStatusList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            // The enum is cast to its int value; this query returns every matching row with no
            // paging or total count.
            database.AddInParameter(command1, "status", DbType.Int32, (int)status);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    Campaign campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }

            return campaigns;
        }

        /// <summary>
        /// Gets the campaigns by campaign type and content id.
        /// </summary>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <param name="contentId">The associated content Id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        public CampaignCollection GetCampaignsBySiteIdCampaignTypeContentId(int siteId, int campaignTypeId, int contentId, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Pages by pageSize and pageIndex, passed unchanged; whether the first page is index 0
            // or 1 is decided by the procedure, not here.
            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_GetCampaignBySiteIdCampaignTypeIdContentIdPageList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command1, "campaignTypeId", DbType.Int32, campaignTypeId);
            database.AddInParameter(command1, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command1, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command1, "pageIndex", DbType.Int32, pageIndex);
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 0);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }
            // The count covers all matches, not just the page; it is read after the reader has
            // closed.
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");

            return campaigns;
        }

        /// <summary>
        /// Gets the campaigns by campaign type and contentgroup id.
        /// </summary>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <param name="contentGroupId">The associated content groupId.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        public CampaignCollection GetCampaignsBySiteIdCampaignTypeContentGroupId(int siteId, int campaignTypeId, int contentGroupId, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Same shape as the content-id query above, with contentGroupId in place of contentId
            // and a different procedure behind it.
            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_GetCampaignBySiteIdCampaignTypeIdContentGroupIdPageList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command1, "campaignTypeId", DbType.Int32, campaignTypeId);
            database.AddInParameter(command1, "contentGroupId", DbType.Int32, contentGroupId);
            database.AddInParameter(command1, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command1, "pageIndex", DbType.Int32, pageIndex);
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 0);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");

            return campaigns;
        }

        /// <summary>
        /// Gets the campaigns by campaign type and content id.
        /// </summary>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <param name="contentId">The associated content Id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="filterContentType">Type of the filtered content</param>
        /// <returns>
        /// Collection of campaigns.
        /// </returns>
        public CampaignCollection GetCampaignsBySiteIdCampaignTypeFilteredContentId(int siteId, int campaignTypeId, int contentId, int pageSize, int pageIndex, string filterContentType)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_GetCampaignBySiteIdCampaignTypeIdFilteredContentIdPageList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command1, "campaignTypeId", DbType.Int32, campaignTypeId);
            database.AddInParameter(command1, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command1, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command1, "pageIndex", DbType.Int32, pageIndex);
            // filterContentType is an extra string filter passed as is; the other five parameters
            // match the plain content-id query.
            database.AddInParameter(command1, "filterContentType", DbType.String, filterContentType);
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 0);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");

            return campaigns;
        }

        /// <summary>
        /// Gets the campaign with vendor associated contents by site id and vendor id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        public CampaignCollection GetCampaignWithVendorAssociatedContentsBySiteIdVendorId(int siteId, int vendorId, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // This method and the two vendor queries after it take the same siteId, vendorId,
            // pageSize and pageIndex inputs and differ only in the procedure they call.
            DbCommand command1 = database.GetStoredProcCommand("adminVendor_GetCampaignWithVendorAssociatedContentsBySiteIdVendorIdList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command1, "vendorId", DbType.Int32, vendorId);
            database.AddInParameter(command1, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command1, "pageIndex", DbType.Int32, pageIndex);
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 0);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");

            return campaigns;
        }

        /// <summary>
        /// Gets the campaign vendor specific by site id and vendor id.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        public CampaignCollection GetCampaignVendorSpecificByVendorId(int siteId, int vendorId, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Same inputs and total-count handling as the vendor query above; only the procedure
            // name changes.
            DbCommand command1 = database.GetStoredProcCommand("adminVendor_GetCampaignsVendorSpecificByVendorIdList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command1, "vendorId", DbType.Int32, vendorId);
            database.AddInParameter(command1, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command1, "pageIndex", DbType.Int32, pageIndex);
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 0);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");

            return campaigns;
        }

        /// <summary>
        /// Gets the campaigns ordered by scheduled date.
        /// </summary>
        /// <param name="vendorId">The associated vendor Id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        public CampaignCollection GetCampaignsOrderedByScheduledDate(int siteId, int vendorId, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Any ordering by scheduled date comes from the procedure; the rows are added to the
            // collection in the order they are read.
            DbCommand command1 = database.GetStoredProcCommand("adminVendor_GetCampaignOrderByScheduledDateList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command1, "vendorId", DbType.Int32, vendorId);
            database.AddInParameter(command1, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command1, "pageIndex", DbType.Int32, pageIndex);
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 0);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");

            return campaigns;
        }

        /// <summary>
        /// Gets the filtered vendor related campaigns.
        /// </summary>
        /// <param name="vendorId">The vendor id</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="pageIndex">The page index.</param>
        public CampaignCollection GetFilteredVendorRelatedCampaigns(int siteId, int vendorId, DateTime? startDate, DateTime? endDate, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command1 = database.GetStoredProcCommand("adminVendor_GetFilteredVendorRelatedCampaignsList");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command1, "vendorId", DbType.Int32, vendorId);
            // Both bounds keep their time of day and are sent as DateTime; a missing bound is
            // passed as a null value rather than the empty string the archive query uses.
            database.AddInParameter(command1, "startDate", DbType.DateTime, startDate);
            database.AddInParameter(command1, "endDate", DbType.DateTime, endDate);
            database.AddInParameter(command1, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command1, "pageIndex", DbType.Int32, pageIndex);
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 0);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");

            return campaigns;
        }

        /// <summary>
        /// Gets the campaigns by site id, campaign type id, searchText and campaign name.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <param name="pageSize">Size of the page.</param>
        public CampaignCollection GetCampaignsBySiteIdCampaignTypeLikeCampaignName(int siteId, string searchText, bool? enabled, int? campaignTypeId, int pageSize)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command1 = database.GetStoredProcCommand("adminProduct_GetCampaignsBySiteIdCampaignTypeLikeCampaignName");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            // searchText goes in under the parameter name value, and pageSize under selectLimit,
            // so this query limits the row count without a page index or total count.
            database.AddInParameter(command1, "value", DbType.String, searchText);
            // enabled and campaignTypeId are both nullable and forwarded as is, so either can be
            // left unset by passing null.
            database.AddInParameter(command1, "isEnabled", DbType.Boolean, enabled);
            database.AddInParameter(command1, "campaignTypeId", DbType.Int32, campaignTypeId);
            database.AddInParameter(command1, "selectLimit", DbType.Int32, pageSize);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }

            return campaigns;
        }

        /// <summary>
        /// Toggles the campaign's soft-delete status.
        /// </summary>
        /// <param name="campaignId">The campaign's id.</param>
        /// <param name="deleteStatus">The delete status of campaign.</param>
        public void ToggleCampaignDeleteStatus(int campaignId, StatusType deleteStatus)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The campaign id and the numeric StatusType are the only inputs; nothing is read
            // back, so the method does not report whether a row was changed.
            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_ToggleCampaignDeleteStatus");
            database.AddInParameter(command1, "id", DbType.Int32, campaignId);
            // The StatusType enum is cast to its underlying int, so the procedure sees the number,
            // not the member name.
            database.AddInParameter(command1, "deleteStatus", DbType.Int32, (int)deleteStatus);
            database.ExecuteNonQuery(command1);
        }

        /// <summary>
        /// Gets the soft-deleted campaigns.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="pageIndex">The page index.</param>
        public CampaignCollection GetSoftDeletedCampaigns(int siteId, int pageSize, int pageIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Pages by pageSize and pageIndex and returns a total count, following the same
            // read-then-count order as the other paged queries.
            DbCommand command1 = database.GetStoredProcCommand("adminBulkEmail_GetSoftDeletedCampaigns");
            database.AddInParameter(command1, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command1, "pageSize", DbType.Int32, pageSize);
            database.AddInParameter(command1, "pageIndex", DbType.Int32, pageIndex);
            database.AddOutParameter(command1, "totalCount", DbType.Int32, 0);

            CampaignCollection campaigns = new CampaignCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command1)))
            {
                while (reader.Read())
                {
                    var campaign = new Campaign();
                    PopulateEntityFromReader(reader, campaign);
                    campaigns.Add(campaign);
                }
            }
            // Read after the reader has been closed; a site with no soft-deleted campaigns yields
            // an empty collection with whatever count the procedure sets.
            campaigns.TotalCount = (int)database.GetParameterValue(command1, "totalCount");

            return campaigns;
        }
    }
}

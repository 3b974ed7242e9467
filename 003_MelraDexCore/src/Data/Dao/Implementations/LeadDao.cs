/*
 * Reads and writes lead rows through stored procedures, opening the default Enterprise Library
 * database from DatabaseFactory on every call. The class derives from BaseDao<Lead> and overrides
 * four procedure names plus two mapping methods, which cover adding, reading, updating and
 * deleting a single lead. Its public methods run their own list, count, bulk-update and
 * bulk-delete procedures. Most list methods follow one pattern: turn the status array into a
 * string, add parameters, read each row through NullableDataReader into a new Lead with
 * PopulateEntityFromReader, and collect the leads in a LeadCollection. The paged queries then read
 * the total row count from the noOfRows output parameter once the reader has been disposed.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Linq;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class LeadDao : BaseDao<Lead>, ILeadDao
    {
        /// <summary>
        /// The procedure names in these four overrides must match procedures that exist in the
        /// database, so renaming one here requires the database procedure to carry the new name.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminLead_AddLead"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicLead_GetLeadDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminLead_UpdateLead"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminLead_DeleteLead"; }
        }

        /// <summary>
        /// Calls the base first so that any parameters it adds come ahead of the lead's own; each
        /// name below must match a parameter of the insert and update procedures.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Lead entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "publicUserId", DbType.Int32, entity.UserId);
            db.AddInParameter(command, "actionId", DbType.Int32, entity.ActionId);
            // Enums are sent as their integer values, so the database ids must equal the enum's
            // numeric values; the same holds for leadStatusId below.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "vendorId", DbType.Int32, entity.VendorId);
            db.AddInParameter(command, "ip", DbType.String, entity.IP);
            db.AddInParameter(command, "ipNumeric", DbType.Int64, entity.IPNumeric);
            db.AddInParameter(command, "leadStatusId", DbType.Int32, (int)entity.LeadStatus);
            db.AddInParameter(command, "archived", DbType.Boolean, entity.Archived);
            db.AddInParameter(command, "groupId", DbType.Int32, entity.GroupId);
            // The conditional turns a missing origin into a null parameter value and a present one
            // into its integer, so an origin whose enum value is 3 is sent as 3.
            db.AddInParameter(command, "origin", DbType.Int32, entity.Origin.HasValue ? (int?)entity.Origin.Value : null);
            db.AddInParameter(command, "leadFormId", DbType.Int32, entity.LeadFormId);
        }

        /// <summary>
        /// Reads snake_case result columns. public_user_id, group_id, origin and lead_form_id go
        /// through the nullable getters so that a database null becomes a C# null, while the
        /// remaining columns use the plain getters.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Lead entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetInt32("site_id");
            entity.UserId = reader.GetNullableInt32("public_user_id");
            entity.ActionId = reader.GetInt32("action_id");
            // The stored id is cast straight to the enum without checking that it is defined, so
            // an id with no matching member becomes an unnamed enum value rather than an error.
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.VendorId = reader.GetInt32("vendor_id");
            entity.IP = reader.GetString("ip");
            entity.IPNumeric = reader.GetInt64("ip_numeric");
            entity.LeadStatus = (LeadStatus)reader.GetInt32("lead_status_id");
            entity.Archived = reader.GetBoolean("archived");
            entity.GroupId = reader.GetNullableInt32("group_id");
            // Reads origin twice, once to test for a value and once to take it, so a null column
            // leaves Origin null and 2 becomes the enum value 2.
            entity.Origin = reader.GetNullableInt32("origin").HasValue ? (LeadOriginType?)reader.GetNullableInt32("origin").Value : null;
            entity.LeadFormId = reader.GetNullableInt32("lead_form_id");
        }

        /// <summary>
        /// Collects the vendor ids that the procedure returns for the site, in the order it returns
        /// them. Duplicates are kept, and the list is empty when there are no rows.
        /// </summary>
        public List<int> GetLeadVendorIds(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_GetVendorIdBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            List<int> vendorIds = new List<int>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    vendorIds.Add(reader.GetInt32("vendor_id"));
                }
            }
            return vendorIds;
        }

        /// <summary>
        /// Works like the overload above, but the procedure also receives the wanted lead statuses
        /// as one comma-separated string of their integer values.
        /// </summary>
        public List<int> GetLeadVendorIds(int siteId, LeadStatus[] leadStatuses)
        {
            string leadStatus = string.Empty;
            // A separator is added only before items after the first, so statuses with values 1
            // and 3 give "1,3" with no trailing comma; an empty array leaves the string empty, and
            // the fallback below then sends "2".
            for (int i = 0; i < leadStatuses.Length; i++)
            {
                if (i > 0)
                    leadStatus += ",";
                leadStatus += ((int)leadStatuses[i]).ToString(CultureInfo.InvariantCulture);
            }

            // fallback
            if (string.IsNullOrEmpty(leadStatus))
                leadStatus = "2";

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_GetVendorIdBySiteIdLeadStatusList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "leadStatus", DbType.String, leadStatus);

            List<int> vendorIds = new List<int>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    vendorIds.Add(reader.GetInt32("vendor_id"));
                }
            }
            return vendorIds;
        }

        /// <summary>
        /// Returns one page of a vendor's leads, bounded by startIndex and endIndex, and sets
        /// TotalCount from the procedure's noOfRows output.
        /// </summary>
        public LeadCollection GetLeads(int vendorId, int startIndex, int endIndex, LeadStatus[] leadStatuses)
        {
            // The string starts as null, so a null array and an empty array both send a null
            // leadStatus, because the loop body never runs in either case.
            string leadStatus = null;
            if (leadStatuses != null)
            {
                foreach (LeadStatus ls in leadStatuses)
                    leadStatus += ((int) ls).ToString(CultureInfo.InvariantCulture) + ",";
            }

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_GetLeadByVendorIdPageList");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            // Declares noOfRows as an Int32 output parameter with a size of 4 bytes; its value is
            // read only after the rows have been consumed.
            db.AddOutParameter(command, "noOfRows", DbType.Int32, 4);
            db.AddInParameter(command, "leadStatus", DbType.String, leadStatus);

            LeadCollection collection = new LeadCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Lead entity = new Lead();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            // Output parameter values are available only after the reader is closed, so this read
            // must stay after the using block.
            collection.TotalCount = (int)db.GetParameterValue(command, "noOfRows");
            return collection;
        }

        /// <summary>
        /// Same paging and status handling as GetLeads above, narrowed further to a single action
        /// id.
        /// </summary>
        public LeadCollection GetLeadsByVendorIdActionId(int vendorId, int actionId, int startIndex, int endIndex, LeadStatus[] leadStatuses)
        {
            string leadStatus = null;
            if (leadStatuses != null)
            {
                foreach (LeadStatus ls in leadStatuses)
                    leadStatus += ((int) ls).ToString(CultureInfo.InvariantCulture) + ",";
            }

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_GetLeadByVendorIdActionIdPageList");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "actionId", DbType.Int32, actionId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddOutParameter(command, "noOfRows", DbType.Int32, 4);
            db.AddInParameter(command, "leadStatus", DbType.String, leadStatus);

            LeadCollection collection = new LeadCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Lead entity = new Lead();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            collection.TotalCount = (int)db.GetParameterValue(command, "noOfRows");
            return collection;
        }

        /// <summary>
        /// Each nullable filter is passed to the procedure as is, so a null filter arrives as a
        /// null parameter value; the paging bounds and the noOfRows total work the same way as in
        /// the other paged methods.
        /// </summary>
        public LeadCollection GetFilteredLeadsWithPageList(
            int? leadId, int? vendorId, int? actionId, int? contentTypeId, int? contentId, DateTime? fromDate, DateTime? toDate, LeadStatus[] leadStatuses,
            int startIndex, int endIndex
            )
        {
            string leadStatus = null;
            if (leadStatuses != null)
            {
                // String.Join puts commas only between items, unlike the other methods here:
                // values 1 and 3 give "1,3", an empty array gives "" and a null array leaves the
                // value null.
                leadStatus = String.Join(",", leadStatuses.Select(x => ((int)x).ToString()).ToList());
            }

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_GetFilteredLeadsWithPageList");
            db.AddInParameter(command, "leadId", DbType.Int32, leadId);
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "actionId", DbType.Int32, actionId);
            db.AddInParameter(command, "contentTypeId", DbType.Int32, contentTypeId);
            db.AddInParameter(command, "contentId", DbType.Int32, contentId);
            // Only the date part is sent, formatted with the current culture's short date pattern,
            // so a time such as 14:30 is dropped from both bounds.
            db.AddInParameter(command, "fromDate", DbType.DateTime, fromDate != null ? fromDate.GetValueOrDefault().ToShortDateString() : null);
            db.AddInParameter(command, "toDate", DbType.DateTime, toDate != null ? toDate.GetValueOrDefault().ToShortDateString() : null);
            db.AddInParameter(command, "leadStatus", DbType.String, leadStatus);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddOutParameter(command, "noOfRows", DbType.Int32, 4);

            LeadCollection collection = new LeadCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Lead entity = new Lead();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            collection.TotalCount = (int)db.GetParameterValue(command, "noOfRows");
            return collection;
        }

        /// <summary>
        /// Returns all of a vendor's leads in the given statuses without paging and without setting
        /// TotalCount.
        /// </summary>
        public LeadCollection GetLeads(int vendorId, LeadStatus[] leadStatuses)
        {
            // The string starts empty rather than null, so an empty array sends "" and values 1
            // and 3 send "1,3,".
            string leadStatus = string.Empty;
            foreach (LeadStatus ls in leadStatuses)
                leadStatus += ((int)ls).ToString(CultureInfo.InvariantCulture) + ",";

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_GetLeadByVendorIdLeadStatusList");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "leadStatus", DbType.String, leadStatus);

            LeadCollection collection = new LeadCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Lead entity = new Lead();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Paged list of every lead on a site. The status string, the paging bounds and the
        /// noOfRows total are handled as in the vendor-level GetLeads.
        /// </summary>
        public LeadCollection GetAllLeads(int siteId, int startIndex, int endIndex, LeadStatus[] leadStatuses)
        {
            string leadStatus = null;
            if (leadStatuses != null)
            {
                foreach (LeadStatus ls in leadStatuses)
                    leadStatus += ((int) ls).ToString(CultureInfo.InvariantCulture) + ",";
            }

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_GetLeadBySiteIdLeadStatusList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            db.AddOutParameter(command, "noOfRows", DbType.Int32, 4);
            db.AddInParameter(command, "leadStatus", DbType.String, leadStatus);

            LeadCollection collection = new LeadCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Lead entity = new Lead();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            collection.TotalCount = (int) db.GetParameterValue(command, "noOfRows");
            return collection;
        }

        /// <summary>
        /// Returns product, vendor and user names for one lead, or null when the procedure returns
        /// no rows.
        /// </summary>
        public LeadElementData GetLeadDetail(int leadId, ContentType contentType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = null;

            // The content type selects the procedure, since Product and Category leads each have
            // their own detail procedure.
            if (contentType == ContentType.Product)
            {
                command = db.GetStoredProcCommand("adminLead_GetLeadElementDetailByLeadIdProductId");
            }
            else if (contentType == ContentType.Category)
            {
                command = db.GetStoredProcCommand("adminLead_GetLeadElementDetailByLeadIdCategoryId");
            }

            db.AddInParameter(command, "leadId", DbType.Int32, leadId);

            LeadElementData leadElementData = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while(reader.Read())
                {
                    // A new object is created for each row, so when there are several rows only
                    // the last one's values are returned.
                    leadElementData = new LeadElementData();
                    leadElementData.ProductName = reader.GetString("product_name");
                    leadElementData.VendorName = reader.GetString("vendor_name");
                    leadElementData.UserFirstName = reader.GetString("first_name");
                    leadElementData.UserLastName = reader.GetString("last_name");
                }
            }

            return leadElementData;
        }

        /// <summary>
        /// Sets every lead listed in leadIds to the same status in one call; the id string is
        /// passed through unchanged, so its format is whatever the procedure parses.
        /// </summary>
        public void UpdateLeadList(string leadIds, LeadStatus leadStatus)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_UpdateLeadList");
            db.AddInParameter(command, "leadIds", DbType.String, leadIds);
            db.AddInParameter(command, "leadStatus", DbType.Int32, (int)leadStatus);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets a list of leads from the depositor id and time range
        /// </summary>
        /// <param name="vendorId">The unique id of the depositor</param>
        /// <param name="fromDate">The time range start time</param>
        /// <param name="toDate">The time range end time</param>
        /// <returns>LeadCollection object filled with the resulting rows</returns>
        public LeadCollection GetLeadListByVendorAndDateRange(int vendorId, DateTime fromDate, DateTime toDate)
        {
            // Both dates are sent as short date strings, so only the day counts and any time of
            // day is dropped; the end parameter is named todate in lower case.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_GetLeadListByVendorByDateRange");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "fromDate", DbType.DateTime, fromDate.ToShortDateString());
            db.AddInParameter(command, "todate", DbType.DateTime, toDate.ToShortDateString());

            // No TotalCount is set here, because this query is not paged.
            LeadCollection ldc = new LeadCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Lead ld = new Lead();
                    PopulateEntityFromReader(reader, ld);
                    ldc.Add(ld);
                }
            }
            return ldc;
        }

        /// <summary>
        /// Returns the number of leads for a vendor filtered with lead status
        /// </summary>
        /// <param name="vendorId">The unique id of the depositor</param>
        /// <param name="leadStatus">The id of the lead status</param>
        /// <returns>An integer containing the lead count</returns>
        public int GetLeadCount(int vendorId, LeadStatus leadStatus)
        {
            // ExecuteScalar returns the first column of the first row, and that value is cast to
            // int as the count.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_GetLeadByVendorIdLeadStatusIdCount");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "leadStatusId", DbType.Int32, (int)leadStatus);
            return (int)db.ExecuteScalar(command);
        }

        /// <summary>
        /// Deletes all leads for the given site
        /// </summary>
        /// <param name="siteId">The unique id of the site</param>
        public void DeleteLeadListBySiteId(int siteId)
        {
            // One procedure call removes all of the site's leads, so nothing is loaded or checked
            // on the client side first.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_DeleteLeadBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Returns the leads one public user has on a single content item, using a procedure with
        /// the public prefix.
        /// </summary>
        public LeadCollection GetLeads(int publicUserId, ContentType contentType, int contentId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicLead_GetLeadByPublicUserIdContentTypeIdContentIdList");
            db.AddInParameter(command, "publicUserId", DbType.Int32, publicUserId);
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
            db.AddInParameter(command, "contentId", DbType.Int32, contentId);

            LeadCollection collection = new LeadCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while(reader.Read())
                {
                    Lead entity = new Lead();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }
        
        /// <summary>
        /// Removes every lead of the given public user in a single procedure call.
        /// </summary>
        public void DeleteLeadsByPublicUserId(int publicUserId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminLead_DeleteLeadByPublicUserIdList");
            db.AddInParameter(command, "publicUserId", DbType.Int32, publicUserId);
            db.ExecuteNonQuery(command);
        }
    }
}

/*
 * Declares Lead data access over IDao. Six readers filter by an array of LeadStatus values
 * alongside a site, vendor or action, with startIndex and endIndex paging where given. Others look
 * up leads by user and content, read one lead's detail for a content type, count leads per status,
 * and update or delete in bulk.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface ILeadDao: IDao<Lead>
    {
        System.Collections.Generic.List<int> GetLeadVendorIds(int siteId);

        System.Collections.Generic.List<int> GetLeadVendorIds(int siteId, LeadStatus[] leadStatuses);

        LeadCollection GetAllLeads(int siteId, int startIndex, int endIndex, LeadStatus[] leadStatuses);

        LeadCollection GetLeads( int vendorId, int startIndex, int endIndex, LeadStatus[] leadStatuses );

        LeadCollection GetLeads( int vendorId, LeadStatus[] leadStatuses );

        LeadElementData GetLeadDetail( int leadId, ContentType contentType );

        /// <summary>
        /// Takes the lead ids as one string and applies a single status to all of them.
        /// </summary>
        void UpdateLeadList( string leadIds, LeadStatus leadStatus );

        LeadCollection GetLeadListByVendorAndDateRange(int vendorId, DateTime fromDate, DateTime toDate);

        int GetLeadCount(int vendorId, LeadStatus leadStatus);

        void DeleteLeadListBySiteId(int siteId);

        LeadCollection GetLeads(int publicUserId, ContentType contentType, int contentId);
        
        LeadCollection GetLeadsByVendorIdActionId( int vendorId, int actionId, int startIndex, int endIndex, LeadStatus[] leadStatuses );
  
        void DeleteLeadsByPublicUserId(int publicUserId);

        /// <summary>
        /// Every filter except the status array and the paging bounds is nullable, so callers may
        /// pass any of them as null.
        /// </summary>
        LeadCollection GetFilteredLeadsWithPageList
            (
                int? leadId, int? vendorId, int? actionId,
                int? contentTypeId, int? contentId,
                DateTime? fromDate, DateTime? toDate,
                LeadStatus[] leadStatuses,
                int startIndex, int endIndex
            );
    }
}

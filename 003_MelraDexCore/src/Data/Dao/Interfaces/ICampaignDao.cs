/*
 * Declares campaign data access on top of the generic IDao<Campaign> members: a site-wide delete,
 * a soft-delete toggle, a year list and many filtered queries that return CampaignCollection.
 * Paging takes three forms across these queries: start and end row index, page size with page
 * index, or a page size alone. A caller must match the form of the method it calls, because the
 * positions are adjacent ints that the compiler cannot tell apart.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Implementations;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICampaignDao : IDao<Campaign>
    {
        void DeleteCampaigns(int siteId);

        CampaignCollection GetCampaigns(CampaignListQueryParameter parameters);

        /// <summary>
        /// The bulk email type filter is a plain int, while status and privacy are nullable, so
        /// only those two can be left unset by passing null.
        /// </summary>
        CampaignCollection GetCampaigns(int siteId, CampaignStatus? filterCampaignStatus, int filterBulkEmailTypeId, bool? isPrivate);

        /// <summary>
        /// Unlike the other overloads, siteId is nullable here.
        /// </summary>
        CampaignCollection GetCampaigns(int? siteId, int startRowIndex, int endRowIndex);

        CampaignCollection GetCampaigns(int siteId, int? campaignTypeId, int startRowIndex, int endRowIndex, string sortBy, string sortOrder);

        /// <summary>
        /// Several bulk email type ids travel in one string, and a userId is passed alongside
        /// isUserSpecific.
        /// </summary>
        CampaignCollection GetCampaignsByBulkEmailTypeAndSortingFilteringParameters(string bulkEmailTypeIds, CampaignArchiveListSortBy sortBy, CampaignArchiveListSortOrder sortOrder, bool isUserSpecific, int startIndex, int endIndex, int userId, int? campaignTypeId, System.DateTime? startDate, System.DateTime? endDate, string campaignName);

        CampaignCollection GetCampaignsBySiteAndStatus(int siteId, CampaignStatus status);

        CampaignCollection GetCampaignsBySiteIdCampaignTypeContentId(int siteId, int campaignTypeId, int contentId, int pageSize, int pageIndex);

        CampaignCollection GetCampaignsBySiteIdCampaignTypeContentGroupId(int siteId, int campaignTypeId, int contentGroupId, int pageSize, int pageIndex);

        CampaignCollection GetCampaignsBySiteIdCampaignTypeFilteredContentId(int siteId, int campaignTypeId, int contentId, int pageSize, int pageIndex, string filterContentType);

        CampaignCollection GetCampaignWithVendorAssociatedContentsBySiteIdVendorId(int siteId, int vendorId, int pageSize, int pageIndex);

        CampaignCollection GetCampaignVendorSpecificByVendorId(int siteId, int vendorId, int pageSize, int pageIndex);

        CampaignCollection GetCampaignsOrderedByScheduledDate(int siteId, int vendorId, int pageSize, int pageIndex);

        CampaignCollection GetFilteredVendorRelatedCampaigns(int siteId, int vendorId, System.DateTime? startDate, System.DateTime? endDate, int pageSize, int pageIndex);

        System.Collections.Generic.List<int> GetCampaignYears(int siteId);

        /// <summary>
        /// Takes only a page size, with no page index or start row.
        /// </summary>
        CampaignCollection GetCampaignsBySiteIdCampaignTypeLikeCampaignName(int _siteId, string _searchText, bool? enabled, int? campaignTypeId, int _pageSize);

        /// <summary>
        /// Sets a StatusType on one campaign instead of removing rows, unlike DeleteCampaigns,
        /// which is keyed by site.
        /// </summary>
        void ToggleCampaignDeleteStatus(int campaignId, StatusType deleteStatus);

        CampaignCollection GetSoftDeletedCampaigns(int siteId, int pageSize, int pageIndex);
    }
}

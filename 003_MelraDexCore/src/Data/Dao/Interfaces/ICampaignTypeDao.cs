/*
 * Extends IDao<CampaignType> with campaign type reads by site, by vendor-specific flag or by bulk
 * email type, and a site-wide delete.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICampaignTypeDao : IDao<CampaignType>
    {
        void DeleteCampaignTypes(int siteId);

        /// <summary>
        /// Paged and sorted with pageSize before pageIndex, the same shape as
        /// GetCampaignTypesForBulkEmailType.
        /// </summary>
        CampaignTypeCollection GetCampaignTypes(int siteId, int pageSize, int pageIndex, string sortBy, string sortOrder);

        CampaignTypeCollection GetCampaignTypes(int siteId);

        CampaignTypeCollection GetCampaignTypesVendorSpecific(int siteId, bool vendorSpecific);

        CampaignTypeCollection GetCampaignTypesForBulkEmailType(int bulkEmailTypeId, int pageSize, int pageIndex, string sortBy, string sortOrder);

        /// <summary>
        /// Several bulk email type ids pass in one string here, against the single int in
        /// GetCampaignTypesForBulkEmailType.
        /// </summary>
        CampaignTypeCollection GetCampaignTypesByBulkEmailTypeIds(string bulkEmailTypeIds);
    }
}

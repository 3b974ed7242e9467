/*
 * Extends IDao<CampaignTypeContentGroup> with a read of content groups for a campaign type and
 * deletes keyed either by campaign type id or by site id.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICampaignTypeContentGroupDao : IDao<CampaignTypeContentGroup>
    {
        void DeleteCampaignTypeContentGroupsByCampaignTypeId(int campaignTypeId);

        CampaignTypeContentGroupCollection GetCampaignTypeContentGroupsByCampaignTypeId(int campaignTypeId);

        void DeleteCampaignTypeContentGroupsBySiteId(int siteId);
    }
}

/*
 * Adds campaign log reads by campaign, optionally narrowed by a severity string, and deletes by
 * campaign or by site to the generic IDao<CampaignLog> contract.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICampaignLogDao : IDao<CampaignLog>
    {
        CampaignLogCollection GetCampaignLogsByCampaignId(int campaignId);

        CampaignLogCollection GetCampaignLogsByCampaignIdAndSeverity(int campaignId, string severity);

        void DeleteCampaignLogsByCampaignId(int campaignId);

        void DeleteCampaignLogsBySiteId(int siteId);
    }
}

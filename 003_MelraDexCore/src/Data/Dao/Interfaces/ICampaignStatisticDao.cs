/*
 * Extends IDao<CampaignStatistic> with a single-statistic read per campaign and a query through
 * CampaignStatisticsQueryParameter that returns a collection. It also adds deletes by site or by
 * campaign.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Implementations;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICampaignStatisticDao : IDao<CampaignStatistic>
    {
        CampaignStatistic GetCampaignStatistic(int campaignId);

        void DeleteCampaignStatisticsBySiteId(int siteId);

        void DeleteCampaignStatisticByCampaignId(int campaignId);

        CampaignStatisticCollection GetCampaignStatistics(CampaignStatisticsQueryParameter parameters);
    }
}

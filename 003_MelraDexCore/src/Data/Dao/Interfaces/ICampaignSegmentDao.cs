/*
 * Extends IDao<CampaignSegment> with segment reads by campaign, by campaign and SegmentType, or by
 * segment id, plus deletes by site or by campaign.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICampaignSegmentDao : IDao<CampaignSegment>
    {
        CampaignSegmentCollection GetCampaignSegmentsByCampaignId(int campaignId);

        /// <summary>
        /// Narrows the campaign read to one SegmentType.
        /// </summary>
        CampaignSegmentCollection GetCampaignSegmentsByCampaignIdAndType(int campaignId, SegmentType segmentType);

        CampaignSegmentCollection GetCampaignSegmentsBySegmentId(int segmentId);

        void DeleteCampaignSegmentsBySiteId(int siteId);

        void DeleteCampaignSegmentsByCampaignId(int campaignId);
    }
}

/*
 * Reads campaign content data per campaign, per campaign and content group, or per content id and
 * type with or without a campaign, and deletes it per campaign or per site.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface ICampaignContentDataDao : IDao<CampaignContentData>
    {
        CampaignContentDataCollection GetCampaignContentDataList(int campaignId, int campaignTypeContentGroupId);

        void DeleteCampaignContentData(int campaignId);

        CampaignContentDataCollection GetCampaignContentDataByCampaignId(int campaignId);

        void DeleteCampaignContentDataList(int siteId);

        /// <summary>
        /// Even with campaign, content id and content type all given, a collection is returned
        /// rather than a single item.
        /// </summary>
        CampaignContentDataCollection GetCampaignContentDataByCampaignIdContentIdContentType(int campaignId, int contentId,
                                                                                  ContentType contentType);

        /// <summary>
        /// Drops the campaign filter, so the result can span campaigns for one content id and type.
        /// </summary>
        CampaignContentDataCollection GetCampaignContentDataByContentIdContentType(int contentId, ContentType contentType);
    }
}

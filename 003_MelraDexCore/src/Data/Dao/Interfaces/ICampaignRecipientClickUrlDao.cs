/*
 * Extends IDao<CampaignRecipientClickUrl> with a read of click URLs for one campaign recipient and
 * deletes scoped to a whole site or to one campaign.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICampaignRecipientClickUrlDao : IDao<CampaignRecipientClickUrl>
    {
        CampaignRecipientClickUrlCollection GetClickUrlsForRecipient(int campaignRecipientId);

        void DeleteClickUrlsForSite(int siteId);
        void DeleteRecipientClickUrlsByCampaignId(int campaignId);
    }
}

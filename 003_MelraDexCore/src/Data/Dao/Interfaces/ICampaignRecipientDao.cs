/*
 * Extends IDao<CampaignRecipient> with recipient reads by campaign, status, email or click link,
 * some of them paged. It also adds a save and a preview, both driven by a
 * CampaignSegmentInformation composite.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICampaignRecipientDao : IDao<CampaignRecipient>
    {
        CampaignRecipientCollection GetCampaignRecipientsByCampaignId(int campaignId);

        /// <summary>
        /// Several statuses travel in one string, unlike GetCampaignRecipientsByStatus, which takes
        /// a single enum value.
        /// </summary>
        CampaignRecipientCollection GetCampaignRecipientsWithPaging(int campaignId, string statuses, int startIndex, int endIndex);

        CampaignRecipientCollection GetClickedCampaignRecipients(int campaignId, string link, int startIndex, int endIndex);

        void DeleteCampaignRecipientsBySiteId(int siteId);

        CampaignRecipientCollection GetCampaignRecipientsForCampaigns(CampaignStatus status, int siteId);

        CampaignRecipientCollection GetCampaignRecipientsForRelatedCampaigns(int siteId, int campaignId, int startIndex, int endIndex);

        void SaveCampaignRecipients(CampaignSegmentInformation campaignSegmentInformation);

        void DeleteCampaignRecipientsForCampaign(int campaignId);

        CampaignRecipientCollection GetCampaignRecipientsByStatus(CampaignRecipientStatus status);

        CampaignRecipientCollection GetCampaignRecipientsByEmail(string email);

        /// <summary>
        /// Takes the same CampaignSegmentInformation as SaveCampaignRecipients, plus a row range
        /// and search text, and returns a StringEntityCollection rather than recipients.
        /// </summary>
        StringEntityCollection GetCampaignRecipientsPreview(CampaignSegmentInformation campaignSegmentInformation, int startIndex, int endIndex, string searchText);

        /// <summary>
        /// Returns a single recipient despite the plural name.
        /// </summary>
        CampaignRecipient GetCampaignRecipientsByEmailCampaignId(int campaignId, string email);
    }
}

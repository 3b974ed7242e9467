/*
 * Extends IDao<CampaignUser> with reads of a campaign's users or of one campaign-user pair, and
 * deletes by site, campaign or user.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICampaignUserDao : IDao<CampaignUser>
    {
        void DeleteCampaignUsers(int siteId);

        CampaignUser GetCampaignUser(int campaignId, int userId);

        CampaignUserCollection GetCampaignUsers(int campaignId);

        /// <summary>
        /// Takes a campaign id, not a user id.
        /// </summary>
        void DeleteCampaignUser(int campaignId);

        void DeleteCampaignUserByUserId(int userId);
    }
}

/*
 * Pairs a campaign user record with a user as a plain serializable holder.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CampaignUserInformation
    {
        public CampaignUser CampaignUser { get; set; }
        public User User { get; set; }
    }
}

/*
 * Links a campaign to one user by their ids.
 */
using System;



namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class CampaignUser : EntityBase
    {
        public int CampaignId { get; set; }
        public int UserId { get; set; }
    }
}

/*
 * Combines a Campaign, a ContentType and CampaignContentData in an object that derives from
 * EntityBase.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CampaignContentItems : EntityBase
    {
        public Campaign Campaign { get; set; }
        public ContentType ContentType { get; set; }
        public Entities.CampaignContentData CampaignContentData { get; set; }
    }
}

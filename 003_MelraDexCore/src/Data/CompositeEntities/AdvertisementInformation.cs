/*
 * Bundles an advertisement slot with a URL as one serializable value with no logic.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class AdvertisementInformation
    {
        public AdvertisementSlot AdSlot { get; set; }
        public Url AdUrl { get; set; }
    }
}

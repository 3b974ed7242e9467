/*
 * Pairs a content metadata record with a content name string as a serializable holder.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ContentMetadataInformation
    {
        public string ContentName { get; set; }
        public ContentMetadata ContentMetadata { get; set; }
    }
}

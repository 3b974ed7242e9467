/*
 * Links a content metadata id to a page id with a Displayed flag.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ContentMetadataPage : EntityBase
    {
        public int PageId { get; set; }
        public int ContentMetadataId { get; set; }
        public bool Displayed { get; set; }
    }
}

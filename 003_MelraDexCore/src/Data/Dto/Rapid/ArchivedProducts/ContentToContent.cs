/*
 * Holds one link from a content item to an associated content item, each named by id and content
 * type id; ContentToContentSetting rows point back through ContentToContentId.
 */
using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    public class ContentToContent : BaseRapidDto
    {
        public int ContentToContentId { get; set; }
        public int ContentId { get; set; }
        public int ContentTypeId { get; set; }
        public int AssociatedContentId { get; set; }
        public int AssociatedContentTypeId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Modified { get; set; }
        public long SiteId { get; set; }
        public int AssociatedSiteId { get; set; }
        public int SortOrder { get; set; }
    }
}

/*
 * Carries one link from a content item to an associated content item, each with its own
 * ContentType and site, ordered by SortOrder. PopulateEntityFromReader copies the named columns of
 * the reader's current row and casts both type ids to ContentType.
 */
namespace MelraDex.Core.Data.Dto.Sync.Common
{
    using MelraDex.Core.Data.Entities;

    public class ContentToContentSyncDto : ISyncDto
    {
        public int ContentToContentId { get; set; }

        public int ContentId { get; set; }

        public ContentType ContentTypeId { get; set; }

        public int AssociatedContentId { get; set; }

        public ContentType AssociatedContentTypeId { get; set; }

        public bool Enabled { get; set; }

        public System.DateTime? Created { get; set; }

        public System.DateTime? Modified { get; set; }

        public long SiteId { get; set; }

        public int AssociatedSiteId { get; set; }

        public int SortOrder { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ContentToContentId = reader.GetInt32("content_to_content_id");
            this.ContentId = reader.GetInt32("content_id");
            this.ContentTypeId = (ContentType)reader.GetInt32("content_type_id");
            this.AssociatedContentId = reader.GetInt32("associated_content_id");
            this.AssociatedContentTypeId = (ContentType)reader.GetInt32("associated_content_type_id");
            // SiteId is declared long while AssociatedSiteId is int; the Int32 read widens
            // implicitly into the long, so both accept the same range of ids from the reader.
            this.SiteId = reader.GetInt32("site_id");
            this.AssociatedSiteId = reader.GetInt32("associated_site_id");
            this.SortOrder = reader.GetInt32("sort_order");
            this.Enabled = reader.GetBoolean("enabled");
            this.Created = reader.GetDateTime("created");
            this.Modified = reader.GetDateTime("modified");
        }
    }
}

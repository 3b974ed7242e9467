/*
 * Carries one content location row: which content item, of which ContentType, is tied to which
 * location of which LocationType on which site, together with an Exclude flag.
 * PopulateEntityFromReader copies the named columns of the reader's current row and casts both
 * type ids to their enums.
 */
namespace MelraDex.Core.Data.Dto.Sync.Common
{
    using MelraDex.Core.Data.Entities;

    public class ContentLocationSyncDto : ISyncDto
    {
        public int ContentLocationId { get; set; }

        public ContentType ContentTypeId { get; set; }

        public int ContentId { get; set; }

        public LocationType LocationTypeId { get; set; }

        public int LocationId { get; set; }

        public bool Exclude { get; set; }

        public System.DateTime? Modified { get; set; }

        public System.DateTime? Created { get; set; }

        public bool Enabled { get; set; }

        public int SiteId { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ContentLocationId = reader.GetInt32("content_location_id");
            this.ContentId = reader.GetInt32("content_id");
            this.ContentTypeId = (ContentType)reader.GetInt32("content_type_id");
            this.Exclude = reader.GetBoolean("exclude");
            this.SiteId = reader.GetInt32("site_id");
            this.LocationId = reader.GetInt32("location_id");
            // As with the content type, an integer with no matching LocationType member is kept as
            // an unnamed enum value rather than rejected.
            this.LocationTypeId = (LocationType)reader.GetInt32("location_type_id");
            this.Enabled = reader.GetBoolean("enabled");
            this.Created = reader.GetDateTime("created");
            this.Modified = reader.GetDateTime("modified");
        }
    }
}

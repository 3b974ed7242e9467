/*
 * Maps one content-location row from the reader's current row into a sync object. The row pairs a
 * content ID and content type with a location ID and location type, plus an Exclude flag and a
 * site. The reader is not advanced, so moving between rows is left to the caller.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ContentLocationSyncDto : ISyncDto
    {
        public int ContentLocationId { get; set; }
        public int ContentTypeId { get; set; }
        public int ContentId { get; set; }
        /// <summary>
        /// Stored as the LocationType enum rather than as an int.
        /// </summary>
        public LocationType LocationTypeId { get; set; }
        public int LocationId { get; set; }
        public bool Exclude { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public bool Enabled { get; set; }
        public int SiteId { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ContentLocationId = reader.GetInt32("content_location_id");
            ContentId = reader.GetInt32("content_id");
            ContentTypeId = reader.GetInt32("content_type_id");
            Exclude = reader.GetBoolean("exclude");
            SiteId = reader.GetInt32("site_id");
            LocationId = reader.GetInt32("location_id");
            // The column is cast straight to LocationType. C# enum casts accept any int, so a
            // value with no named member is kept as it is rather than rejected.
            LocationTypeId = (LocationType)reader.GetInt32("location_type_id");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
            Modified = reader.GetDateTime("modified");
        }
    }
}

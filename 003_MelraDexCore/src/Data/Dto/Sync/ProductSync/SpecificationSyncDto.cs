/*
 * Holds one specification row attached to a piece of content, identified by ContentId and
 * ContentTypeId. It carries a spec type, text, display options and sort order, and is filled from
 * the current reader row.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class SpecificationSyncDto : ISyncDto
    {
        public int SpecificationId { get; set; }
        public int ContentId { get; set; }
        public long SpecTypeId { get; set; }
        public string SpecTypeName { get; set; }
        public string Specification { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public ContentType ContentTypeId { get; set; }
        public long DisplayOptions { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// Modified is not assigned in PopulateEntityFromReader, so after a read it stays null.
        /// </summary>
        public DateTime? Modified { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            SpecificationId = reader.GetInt32("specification_id");
            ContentId = reader.GetInt32("content_id");
            // SpecTypeId and DisplayOptions are long properties filled with GetInt32, and
            // SortOrder is an int filled with GetInt16; each value is widened.
            SpecTypeId = reader.GetInt32("spec_type_id");
            SpecTypeName = reader.GetString("spec_type_name");
            Specification = reader.GetString("specification");
            // Cast to ContentType without a range check, so an unknown id keeps its numeric value.
            ContentTypeId = (ContentType)reader.GetInt32("content_type_id");
            DisplayOptions = reader.GetInt32("display_options");
            SortOrder = reader.GetInt16("sort_order");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}

/*
 * Holds one exhibition category row, with its name, image name, description and sort position, and
 * ties it to an exhibition through ExhibitionId. PopulateEntityFromReader copies the reader's
 * current row and leaves moving to the next row to the caller.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ExhibitionCategorySyncDto : ISyncDto
    {
        public int ExhibitionCategoryId { get; set; }
        public string Name { get; set; }
        public int ExhibitionId { get; set; }
        public string ImageName { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public int SortOrder { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ExhibitionCategoryId = reader.GetInt32("exhibition_category_id");
            Name = reader.GetString("name");
            ExhibitionId = reader.GetInt32("exhibition_id");
            ImageName = reader.GetString("image_name");
            Description = reader.GetString("description");
            // SortOrder is read as an int into an int property, unlike the long SortOrder on the
            // category-to-vendor link type.
            SortOrder = reader.GetInt32("sort_order");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
            Modified = reader.GetDateTime("modified");
        }
    }
}

/*
 * Carries one row linking an action to a content item, with a default-action flag and a sort
 * order; PopulateEntityFromReader copies the named columns of the reader's current row.
 */
namespace MelraDex.Core.Data.Dto.Sync.Common
{
    using MelraDex.Core.Data.Entities;

    public class ActionContentSyncDto : ISyncDto
    {
        public int ActionId { get; set; }

        public ContentType ContentType { get; set; }

        public int ContentId { get; set; }

        public bool DefaultAction { get; set; }

        public int SortOrder { get; set; }

        public System.DateTime? Modified { get; set; }

        public System.DateTime? Created { get; set; }

        public bool Enabled { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.ActionId = reader.GetInt32("action_id");
            this.ContentId = reader.GetInt32("content_id");
            // The integer column is cast straight to ContentType; C# enum casts do no range check,
            // so an id with no named member passes through as an unnamed value.
            this.ContentType = (ContentType)reader.GetInt32("content_type_id");
            this.DefaultAction = reader.GetBoolean("default_action");
            this.SortOrder = reader.GetInt32("sort_order");
            this.Enabled = reader.GetBoolean("enabled");
            this.Created = reader.GetDateTime("created");
            this.Modified = reader.GetDateTime("modified");
        }
    }
}

/*
 * Holds one synced action URL row and fills itself from the current row of a NullableDataReader,
 * reading each column by name. SyncDTOFactory.ProcessChildEntities creates one instance per row of
 * a result set and then calls PopulateEntityFromReader, so the method reads only the current row
 * and never advances the reader.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ActionUrlSyncDto : ISyncDto
    {
        public int ActionUrlId { get; set; }
        public int ActionId { get; set; }
        public string ActionUrl { get; set; }
        public int ContentTypeId { get; set; }
        public int ContentId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public bool NewWindow { get; set; }
        /// <summary>
        /// The four flag values are 64-bit and are read with GetInt64 rather than GetInt32.
        /// </summary>
        public long Flag1 { get; set; }
        public long Flag2 { get; set; }
        public long Flag3 { get; set; }
        public long Flag4 { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ActionUrlId = reader.GetInt32("action_url_id");
            ActionId = reader.GetInt32("action_id");
            ActionUrl = reader.GetString("action_url");
            ContentTypeId = reader.GetInt32("content_type_id");
            ContentId = reader.GetInt32("content_id");
            NewWindow = reader.GetBoolean("new_window");
            Flag1 = reader.GetInt64("flag1");
            Flag2 = reader.GetInt64("flag2");
            Flag3 = reader.GetInt64("flag3");
            Flag4 = reader.GetInt64("flag4");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}

/*
 * Holds one exhibition row for the article sync, including its site and the article it points to
 * through ArticleId. PopulateEntityFromReader copies the reader's current row without calling
 * Read, so the caller handles row movement.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ExhibitionSyncDto : ISyncDto
    {
        public int ExhibitionId { get; set; }
        public int SiteId { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string LogoName { get; set; }
        public int ArticleId { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ExhibitionId = reader.GetInt32("exhibition_id");
            SiteId = reader.GetInt32("site_id");
            Name = reader.GetString("name");
            Title = reader.GetString("title");
            Description = reader.GetString("description");
            // StartDate and EndDate use GetDateTime here, whereas ArticleSyncDto reads its own
            // StartDate and EndDate with GetNullableDateTime.
            StartDate = reader.GetDateTime("start_date");
            EndDate = reader.GetDateTime("end_date");
            LogoName = reader.GetString("logo_name");
            // ArticleId holds the same kind of key that ArticleSyncDto exposes as ArticleId, which
            // links the exhibition back to an article.
            ArticleId = reader.GetInt32("article_id");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
            Modified = reader.GetDateTime("modified");
        }
    }
}

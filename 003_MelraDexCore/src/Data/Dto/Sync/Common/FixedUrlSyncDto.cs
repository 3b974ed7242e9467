/*
 * Carries one fixed URL row that ties a URL string and a query string to a site, a page and a
 * content item of a given ContentType, with a sitemap flag. PopulateEntityFromReader copies the
 * named columns of the reader's current row and casts the content type id to the enum.
 */
namespace MelraDex.Core.Data.Dto.Sync.Common
{
    using MelraDex.Core.Data.Entities;

    public class FixedUrlSyncDto : ISyncDto
    {
        public int FixedUrlId { get; set; }

        public string FixedUrl { get; set; }

        public int SiteId { get; set; }

        public int PageId { get; set; }

        public ContentType ContentTypeId { get; set; }

        public int ContentId { get; set; }

        public string QueryString { get; set; }

        public bool Enabled { get; set; }

        public System.DateTime? Created { get; set; }

        public bool IncludeInSitemap { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            this.FixedUrlId = reader.GetInt32("fixed_url_id");
            this.FixedUrl = reader.GetString("fixed_url");
            this.SiteId = reader.GetInt32("site_id");
            this.PageId = reader.GetInt32("page_id");
            this.ContentTypeId = (ContentType)reader.GetInt32("content_type_id");
            this.ContentId = reader.GetInt32("content_id");
            // The query string is read with GetString here, while LegacyFixedUrlSyncDto reads its
            // query_string column with GetNullableString.
            this.QueryString = reader.GetString("query_string");
            this.IncludeInSitemap = reader.GetBoolean("include_in_sitemap");
            this.Enabled = reader.GetBoolean("enabled");
            this.Created = reader.GetDateTime("created");
        }
    }
}

/*
 * Holds one citation row for a product and fills itself, column by column, from the current row of
 * a NullableDataReader.
 */
using System;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class CitationSyncDto : ISyncDto
    {
        public int ProductId { get; set; }
        public string Title { get; set; }
        public string JournalName { get; set; }
        public DateTime? PublishedDate { get; set; }
        public string RalnerenUrl { get; set; }
        public string ArticleUrl { get; set; }
        public string Doi { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public string Authors { get; set; }
        public string PubmedUrl { get; set; }
        public string PubmedId { get; set; }

        /// <summary>
        /// Implemented explicitly, so this method can only be called through an ISyncDto reference,
        /// as SyncDTOFactory.ProcessChildEntities does; a call on a CitationSyncDto variable needs
        /// a cast.
        /// </summary>
        void ISyncDto.PopulateEntityFromReader(NullableDataReader reader)
        {
            ProductId = reader.GetInt32("product_id");
            Title = reader.GetString("title");
            JournalName = reader.GetString("journal_name");
            PublishedDate = reader.GetDateTime("published_date");
            RalnerenUrl = reader.GetString("ralneren_url");
            ArticleUrl = reader.GetString("article_url");
            Doi = reader.GetString("doi");
            Authors = reader.GetString("authors");
            // The two PubMed columns use GetNullableString, while the other text columns use
            // GetString.
            PubmedUrl = reader.GetNullableString("pubmed_url");
            PubmedId = reader.GetNullableString("pubmed_id");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}

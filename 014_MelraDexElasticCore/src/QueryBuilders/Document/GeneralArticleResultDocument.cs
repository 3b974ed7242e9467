/*
 * Wraps an article search response, reading its hits from the "HitsMetadata" key into
 * ArticleHitsDocument.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class GeneralArticleResultDocument : BaseGeneralResultDocument
    {
        [JsonProperty(PropertyName = "HitsMetadata")]
        public ArticleHitsDocument Hits { get; set; }
    }
}

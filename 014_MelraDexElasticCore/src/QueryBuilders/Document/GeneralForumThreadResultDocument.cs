/*
 * Wraps a forum thread search response, reading its hits from "HitsMetadata" into
 * ForumThreadHitsDocument.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class GeneralForumThreadResultDocument : BaseGeneralResultDocument
    {
        [JsonProperty(PropertyName = "HitsMetadata")]
        public ForumThreadHitsDocument Hits { get; set; }
    }
}

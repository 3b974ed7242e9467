/*
 * Wraps an all-content search response, reading its hits from the "HitsMetadata" key into
 * AllContentHitsDocument.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class GeneralAllContentResultDocument : BaseGeneralResultDocument
    {
        [JsonProperty(PropertyName = "HitsMetadata")]
        public AllContentHitsDocument Hits { get; set; }
    }
}

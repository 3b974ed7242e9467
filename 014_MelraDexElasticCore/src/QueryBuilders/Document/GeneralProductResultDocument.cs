/*
 * Wraps a product search response, reading its hits from "HitsMetadata" into ProductHitsDocument.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class GeneralProductResultDocument : BaseGeneralResultDocument
    {
        [JsonProperty(PropertyName = "HitsMetadata")]
        public ProductHitsDocument Hits { get; set; }
    }
}

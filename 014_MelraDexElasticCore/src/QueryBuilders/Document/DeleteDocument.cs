/*
 * Describes the outcome of deleting one document: its version, a numeric status and whether the
 * document was found, on top of BaseHitDocument's members.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class DeleteDocument : BaseHitDocument
    {
        [JsonProperty(PropertyName = "_version")]
        public int Version { get; set; }

        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        [JsonProperty(PropertyName = "found")]
        public bool Found { get; set; }
    }
}

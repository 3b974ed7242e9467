/*
 * Reads the acknowledged flag from a mapping update response.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class UpdateMappingResponseDocument
    {
        [JsonProperty(PropertyName = "acknowledged")]
        public bool Acknowledged { get; set; }
    }
}

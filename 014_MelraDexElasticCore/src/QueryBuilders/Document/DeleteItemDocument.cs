/*
 * Wraps one delete result found under the JSON key "delete".
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class DeleteItemDocument
    {
        [JsonProperty(PropertyName = "delete")]
        public DeleteDocument Delete { get; set; }
    }
}

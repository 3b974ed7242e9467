/*
 * Collects the responses of a multi-search under "AllResponses", one
 * CategoryTermsAggregationResultDocument per entry, in the order of the JSON array.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class MultiSearchProgressiveFilterDocument
    {
        [JsonProperty(PropertyName = "AllResponses")]
        public List<CategoryTermsAggregationResultDocument> Responses { get; set; }
    }
}

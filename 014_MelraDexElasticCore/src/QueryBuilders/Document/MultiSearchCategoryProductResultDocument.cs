/*
 * Collects the responses of a multi-search under "AllResponses", one CategoryProductResultDocument
 * per entry, in the order of the JSON array.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class MultiSearchCategoryProductResultDocument
    {
        [JsonProperty(PropertyName = "AllResponses")]
        public List<CategoryProductResultDocument> Responses { get; set; }
    }
}

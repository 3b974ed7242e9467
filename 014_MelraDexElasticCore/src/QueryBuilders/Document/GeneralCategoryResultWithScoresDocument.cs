/*
 * Like GeneralCategoryResultDocument, but the "aggregations" key is read into
 * CategoryAggregationsWithScoresDocument, a type that carries scores.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class GeneralCategoryResultWithScoresDocument : BaseGeneralResultDocument
    {
        [JsonProperty(PropertyName = "aggregations")]
        public CategoryAggregationsWithScoresDocument Aggregations { get; set; }
    }
}

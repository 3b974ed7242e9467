/*
 * Wraps a category search response whose results come from the lowercase "aggregations" key rather
 * than a hit list.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class GeneralCategoryResultDocument : BaseGeneralResultDocument
    {
        [JsonProperty(PropertyName = "aggregations")]
        public CategoryAggregationsDocument Aggregations { get; set; }
    }
}

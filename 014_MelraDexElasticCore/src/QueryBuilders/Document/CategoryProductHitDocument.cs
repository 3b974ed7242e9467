/*
 * Pairs one category product hit's source fields with its relevance score, read from the "Source"
 * and "Score" keys.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class CategoryProductHitDocument
    {
        [JsonProperty(PropertyName = "Source")]
        public CategoryProductFieldsDocument Fields { get; set; }

        [JsonProperty(PropertyName = "Score")]
        public double Score { get; set; }
    }
}

/*
 * Counts a product's articles of one article type, giving the type's id, its name and how many
 * articles there are.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ProductArticleDocument
    {
        [JsonProperty(PropertyName = "article_type_id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "article_type_name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "article_count")]
        public int Count { get; set; }
    }
}

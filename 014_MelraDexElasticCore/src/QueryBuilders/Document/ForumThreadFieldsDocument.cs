/*
 * Holds the name and fixed URL returned as the source fields of a forum thread hit.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ForumThreadFieldsDocument
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "fixed_url")]
        public string FixedUrl { get; set; }
    }
}

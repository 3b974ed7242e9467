/*
 * Describes one forum post nested inside a forum thread document: the author's first name and
 * nickname, subject, post body, a numeric status and an admin note. Every property is plain
 * JSON-mapped data; none computes or validates anything.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ForumPostDocument
    {
        [JsonProperty(PropertyName = "first_name")]
        public string UserFirstName { get; set; }

        [JsonProperty(PropertyName = "nickname")]
        public string Nickname { get; set; }

        [JsonProperty(PropertyName = "subject")]
        public string Subject { get; set; }

        [JsonProperty(PropertyName = "post")]
        public string Post { get; set; }

        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        [JsonProperty(PropertyName = "admin_note")]
        public string AdminNote { get; set; }
    }
}

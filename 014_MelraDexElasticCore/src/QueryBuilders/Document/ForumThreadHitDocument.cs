/*
 * Adds a forum thread hit's source fields, read from "Source", to BaseHitDocument's members.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ForumThreadHitDocument : BaseHitDocument
    {
        [JsonProperty(PropertyName = "Source")]
        public ForumThreadFieldsDocument Fields { get; set; }
    }
}

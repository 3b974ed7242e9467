/*
 * Describes a forum thread for the index: its author's first name and nickname, the forum's title
 * and description, a numeric status and the full list of posts. These fields are added to those
 * inherited from BaseDocument.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ForumThreadDocument : BaseDocument
    {
        [JsonProperty(PropertyName = "first_name")]
        public string UserFirstName { get; set; }

        [JsonProperty(PropertyName = "nickname")]
        public string Nickname { get; set; }

        [JsonProperty(PropertyName = "forum_title")]
        public string ForumTitle { get; set; }

        [JsonProperty(PropertyName = "forum_description")]
        public string ForumDescription { get; set; }

        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        /// <summary>
        /// Each post carries its own author name fields, separate from the thread-level ones above.
        /// </summary>
        [JsonProperty(PropertyName = "posts")]
        public List<ForumPostDocument> Posts { get; set; }
    }
}

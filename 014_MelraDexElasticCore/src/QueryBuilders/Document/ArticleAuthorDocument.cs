/*
 * Author entry nested inside an article hit's source, with the author's id, names and title.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ArticleAuthorDocument
    {
        #region Properties

        /// <summary>
        /// The author's id comes from the JSON key "content_id", the same key base documents use
        /// for their own id.
        /// </summary>
        [JsonProperty(PropertyName = "content_id")]
        public int AuthorId { get; set; }

        [JsonProperty(PropertyName = "first_name")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "last_name")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        #endregion
    }
}

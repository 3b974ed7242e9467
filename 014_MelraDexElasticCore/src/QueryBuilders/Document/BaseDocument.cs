/*
 * Fields shared by the indexed documents that derive from it, such as ArticleDocument,
 * AuthorDocument and CategoryDocument. The id, site, URL and both names are serialized under
 * snake_case keys.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class BaseDocument
    {
        #region Properties

        [JsonProperty(PropertyName = "site_id")]
        public int SiteId { get; set; }

        /// <summary>
        /// A missing "content_id" deserializes as 0, so 0 cannot be told apart from an absent id.
        /// </summary>
        [JsonProperty(PropertyName = "content_id")]
        public int ContentId { get; set; }

        [JsonProperty(PropertyName = "fixed_url")]
        public string FixedUrl { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string ContentName { get; set; }

        [JsonProperty(PropertyName = "display_name")]
        public string DisplayName { get; set; }


        #endregion
    }
}

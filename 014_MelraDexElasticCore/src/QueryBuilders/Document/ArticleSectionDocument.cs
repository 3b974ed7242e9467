/*
 * Section reference nested in an article hit's source. It pairs the section's id, read from
 * "content_id", with its page number.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ArticleSectionDocument
    {
        #region Properties

        [JsonProperty(PropertyName = "content_id")]
        public int SectionId { get; set; }

        [JsonProperty(PropertyName = "page_number")]
        public int PageNumber { get; set; }

        #endregion
    }
}

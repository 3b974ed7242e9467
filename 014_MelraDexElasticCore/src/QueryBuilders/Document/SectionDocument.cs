/*
 * Describes one section of paged content: its title, text and page number, added to the fields
 * inherited from BaseDocument.
 */
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class SectionDocument : BaseDocument
    {
        [JsonProperty(PropertyName = "section_title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "section_text")]
        public string Text { get; set; }

        [JsonProperty(PropertyName = "page_number")]
        public int PageNumber { get; set; }
    }
}

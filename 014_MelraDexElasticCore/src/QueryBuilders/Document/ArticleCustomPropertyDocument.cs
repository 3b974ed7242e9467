/*
 * Custom property entry nested inside an article hit's source: an integer id plus name, type and
 * value, all held as strings.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ArticleCustomPropertyDocument
    {
        #region Properties

        /// <summary>
        /// The id is read from "content_id". The value below is kept as a raw string whatever the
        /// property type says.
        /// </summary>
        [JsonProperty(PropertyName = "content_id")]
        public int CustomPropertyId { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string CustomPropertyName { get; set; }

        [JsonProperty(PropertyName = "custom_property_type")]
        public string CustomPropertyType { get; set; }

        [JsonProperty(PropertyName = "custom_property_value")]
        public string CustomPropertyValue { get; set; }

        #endregion
    }
}

/*
 * Source fields of a hit from a mixed-content search. It holds the display name, fixed URL, image
 * data and article type, each read from the snake_case JSON key named in its attribute.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class AllContentFieldsDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "display_name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "fixed_url")]
        public string FixedUrl { get; set; }

        /// <summary>
        /// The four flag values are 64-bit longs read from flag_1 to flag_4. A hit that lacks one
        /// of these keys leaves that property at 0.
        /// </summary>
        [JsonProperty(PropertyName = "flag_1")]
        public long Flag1 { get; set; }

        [JsonProperty(PropertyName = "flag_2")]
        public long Flag2 { get; set; }

        [JsonProperty(PropertyName = "flag_3")]
        public long Flag3 { get; set; }

        [JsonProperty(PropertyName = "flag_4")]
        public long Flag4 { get; set; }

        [JsonProperty(PropertyName = "has_image")]
        public bool HasImage { get; set; }

        [JsonProperty(PropertyName = "article_type")]
        public ArticleTypeDocument ArticleType { get; set; }

        [JsonProperty(PropertyName = "thumbnail_image_code")]
        public string ThumbNailImageCode { get; set; }

        #endregion
    }
}

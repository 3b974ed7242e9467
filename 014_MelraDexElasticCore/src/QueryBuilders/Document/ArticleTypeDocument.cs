/*
 * Article type as an integer id and name pair, read from and written to "article_type_id" and
 * "article_type_name".
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class ArticleTypeDocument
    {
        #region Properties

        [JsonProperty(PropertyName = "article_type_id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "article_type_name")]
        public string Name { get; set; }

        #endregion
    }
}

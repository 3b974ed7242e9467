/*
 * Single article hit: the BaseHitDocument metadata plus the "Source" object deserialized as
 * ArticleFieldsDocument.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ArticleHitDocument : BaseHitDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "Source")]
        public ArticleFieldsDocument Fields { get; set; }

        #endregion
    }
}

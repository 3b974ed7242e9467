/*
 * Single category hit: the BaseHitDocument metadata plus the "Source" object deserialized as
 * CategoryFieldsDocument.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class CategoryHitDocument : BaseHitDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "Source")]
        public CategoryFieldsDocument Fields { get; set; }

        #endregion
    }
}

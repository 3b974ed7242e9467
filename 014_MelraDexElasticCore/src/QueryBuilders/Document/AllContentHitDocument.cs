/*
 * Single mixed-content hit: the BaseHitDocument metadata plus the "Source" object deserialized as
 * AllContentFieldsDocument.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class AllContentHitDocument : BaseHitDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "Source")]
        public AllContentFieldsDocument Source { get; set; }

        #endregion
    }
}

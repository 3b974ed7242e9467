/*
 * Metadata common to every hit type. Derived hit classes add a typed "Source" property, and Score
 * is nullable so that hits returned without a score stay null.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class BaseHitDocument
    {
        #region Properties

        [JsonProperty(PropertyName = "Index")]
        public string Index { get; set; }

        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "Id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "Score")]
        public double? Score { get; set; }

        #endregion
    }
}

/*
 * Totals shared by the hit-list classes. The name "Total.Value" is matched as one literal key
 * containing a dot, not as a nested path.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class BaseHitsDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "Total.Value")]
        public int Total { get; set; }

        [JsonProperty(PropertyName = "max_score")]
        public double? MaxScore { get; set; }

        #endregion
    }
}

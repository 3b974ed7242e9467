/*
 * Aggregations wrapper whose "Hits" entry is deserialized as the plain category bucket list.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class CategoryAggregationsDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "Hits")]
        public CategoryAggregationHitDocument Hit { get; set; }

        #endregion
    }
}

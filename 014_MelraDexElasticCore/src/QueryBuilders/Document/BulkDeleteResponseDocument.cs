using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    /// <summary>
    /// Bulk delete result; IsError, Exception and DeletedIds carry no JsonProperty, so they are
    /// filled in by the caller and are not taken from the response.
    /// </summary>
    [JsonObject]
    public class BulkDeleteResponseDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "took")]
        public int Took { get; set; }

        /// <summary>
        /// The response errors flag is held here as a string.
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public string Errors { get; set; }

        /// <summary>
        ///     Helper property to hold extra information on exceptions received
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        ///     Helper property to hold extra information on exceptions received
        /// </summary>
        public string Exception { get; set; }

        /// <summary>
        ///     Get list of Ids for successful deleted items
        /// </summary>
        public List<int> DeletedIds { get; set; }

        [JsonProperty(PropertyName = "items")]
        public List<DeleteItemDocument> Items { get; set; }

        #endregion
    }
}

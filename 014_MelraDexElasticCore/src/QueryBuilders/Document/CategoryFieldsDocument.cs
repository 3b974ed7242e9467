#region

using System.Collections.Generic;
using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    /// <summary>
    /// Category source fields read back from a hit; names and URLs arrive as parallel lists.
    /// </summary>
    public class CategoryFieldsDocument
    {
        #region Private Constants

        /// <summary>
        /// Dotted paths into the nested categories objects, each one yielding a list of values.
        /// </summary>
        private const string NamesField = "categories.display_name";
        private const string FixedUrlField = "categories.fixed_url";

        #endregion

        #region Public Properties

        [JsonProperty(PropertyName = NamesField)]
        public List<string> Names { get; set; }

        [JsonProperty(PropertyName = FixedUrlField)]
        public List<string> FixedUrls { get; set; }

        /// <summary>
        /// Give information about the product category for which countries need to be ignored.
        /// </summary>
        [JsonProperty(PropertyName = "flag_1")]
        public long Flag1 { get; set; }

        /// <summary>
        /// Give information about the product category for which countries need to be ignored.
        /// </summary>
        [JsonProperty(PropertyName = "flag_2")]
        public long Flag2 { get; set; }

        /// <summary>
        /// Give information about the product category for which countries need to be ignored.
        /// </summary>
        [JsonProperty(PropertyName = "flag_3")]
        public long Flag3 { get; set; }

        /// <summary>
        /// Give information about the product category for which countries need to be ignored.
        /// </summary>
        [JsonProperty(PropertyName = "flag_4")]
        public long Flag4 { get; set; }
        #endregion
    }
}

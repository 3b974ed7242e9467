#region

using System;
using MelraDex.Elastic.Core.QueryBuilders.Parameter;

#endregion

namespace MelraDex.Elastic.Core.Utilities
{
    /// <summary>
    /// Plain settings holder describing one field in a search index mapping; it performs no
    /// validation of its own.
    /// </summary>
    public class MappingParameter
    {
        #region Properties

        /// <summary>
        ///     Elastic column name key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        ///     Elastic column type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        ///     Elastic boost value
        /// </summary>
        public int Boost { get; set; }

        /// <summary>
        /// When set, the field is mapped with more than one form under the same key.
        /// </summary>
        public bool MultiField { get; set; }

        public string IndexMethod { get; set; }

        public bool IncludeInAll { get; set; }

        public bool EnableSorting { get; set; }

        public bool EnableOmitNorms { get; set; }

        #endregion
    }
}

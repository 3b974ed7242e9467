#region

using System;
using MelraDex.Elastic.Core.QueryBuilders.Parameter;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Parameter
{
    /// <summary>
    /// Same shape as the Utilities MappingParameter; the namespace decides which one a caller gets.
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

        public bool MultiField { get; set; }

        public string IndexMethod { get; set; }

        public bool IncludeInAll { get; set; }

        public bool EnableSorting { get; set; }

        public bool EnableOmitNorms { get; set; }

        #endregion
    }
}

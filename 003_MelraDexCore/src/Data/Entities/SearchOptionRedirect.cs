using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="SearchOptionRedirect"/> entity.
    /// <remarks>
    /// BackingTable: src_SearchOptionRedirect
    /// </remarks>
    /// </summary>
    [Serializable]
    public class SearchOptionRedirect: EntityBase
    {
        /// <summary>
        /// Gets or sets the Source option Id to be redirected.
        /// </summary>
        /// <seealso cref="int"/>
        public int SourceOption { get; set; }

        /// <summary>
        /// Gets or sets the destination option Id to which the redirect should occur.
        /// </summary>
        /// <seealso cref="int"/>
        public int DestinationOption { get; set; }
    }
}

using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a search result base.
    /// </summary>
    [Serializable]
    public class ContentSearchResult : ContentTextBase
    {
        /// <summary>
        /// Gets or sets the relevance.
        /// </summary>
        /// <value>The relevance.</value>
        public int Relevance { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity.
        /// </summary>
        /// <value>The name of the entity.</value>
        public string EntityName { get; set; }
    }
}

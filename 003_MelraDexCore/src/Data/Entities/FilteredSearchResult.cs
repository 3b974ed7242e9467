using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a filtered search result.
    /// </summary>
    [Serializable]
    public class FilteredSearchResult
    {
        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>The type of the content.</value>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets the content id.
        /// </summary>
        /// <value>The content id.</value>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets or sets the entity name.
        /// </summary>
        /// <value>The name of the entity.</value>
        public string EntityName { get; set; }

        /// <summary>
        /// Gets or sets the external URL.
        /// </summary>
        /// <value>The external URL.</value>
        public string ExternalUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [new window].
        /// </summary>
        /// <value><c>true</c> if [new window]; otherwise, <c>false</c>.</value>
        public bool NewWindow { get; set; }

        /// <summary>
        /// A second ContentType, separate from ContentType above.
        /// </summary>
        public ContentType ModuleContentType { get; set; }
    }
}

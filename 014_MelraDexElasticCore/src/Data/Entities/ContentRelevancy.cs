namespace MelraDex.Elastic.Core.Data.Entities
{
    /// <summary>
    /// Entity class to hold the contents and thier relevancy score
    /// </summary>
    public class ContentRelevancy
    {
        /// <summary>
        /// Gets or sets Content Type
        /// </summary>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets Content Id
        /// </summary>
        public int? ContentPropertyId { get; set; }

        /// <summary>
        /// Gets or sets Content Name
        /// </summary>
        public string ContentPropertyName { get; set; }

        /// <summary>
        /// Gets or sets relevancy score for the content
        /// </summary>
        public int RelevancyScore { get; set; }
    }
}

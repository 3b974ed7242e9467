namespace MelraDex.Elastic.Core.Enums
{
    /// <summary>
    /// All documents available in the elastic search index to be supported. This should map to the Content type whereever possible.
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// None type
        /// </summary>
        None = 0,

        /// <summary>
        /// Category Type
        /// </summary>
        Category = 1,

        /// <summary>
        /// Product Type
        /// </summary>
        Product = 2,

        /// <summary>
        /// Article Type
        /// </summary>
        Article = 4,

        /// <summary>
        /// Vendor Type
        /// </summary>
        Vendor = 6,

        /// <summary>
        /// Forum Thread Type
        /// </summary>
        ForumThread = 7,
    }
}

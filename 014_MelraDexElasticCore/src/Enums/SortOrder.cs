namespace MelraDex.Elastic.Core.Enums
{
    /// <summary>
    /// Defines the different sort orders for a given type.
    /// </summary>
    public enum SortOrder
    {
        /// <summary>
        /// The sort order is set to None
        /// </summary>
        None = 0,

        /// <summary>
        /// Ascending order
        /// </summary>
        Ascending = 1,

        /// <summary>
        /// Descending order
        /// </summary>
        Descending = 2
    }
}

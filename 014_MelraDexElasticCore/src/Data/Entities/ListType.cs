namespace MelraDex.Elastic.Core.Data.Entities
{
    /// <summary>
    /// Defines the different list types.
    /// </summary>
    public enum ListType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Search options list
        /// </summary>
        SearchOptionList = 1,

        /// <summary>
        /// Alphabetical Index pages.
        /// </summary>
        AlphabeticalIndex = 3
    }
}

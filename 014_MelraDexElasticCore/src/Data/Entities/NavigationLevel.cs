namespace MelraDex.Elastic.Core.Data.Entities
{
    /// <summary>
    /// Provides navigation level values.
    /// </summary>
    public enum NavigationLevel
    {
        /// <summary>
        /// Set to None
        /// </summary>
        None = 0,

        /// <summary>
        /// Set to Primary
        /// </summary>
        Primary = 1,

        /// <summary>
        /// Set to Secondary
        /// </summary>
        Secondary = 2
    }
}

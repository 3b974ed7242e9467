namespace MelraDex.Elastic.Core.Data.Entities
{
    using MelraDex.Elastic.Core.Data.DisplayEntities;

    /// <summary>
    /// Provides rank values.
    /// </summary>
    public enum Rank
    {
        /// <summary>
        /// Set to Featured Plus
        /// </summary>
        [EnumDisplayName(DisplayName = "Featured Plus")]
        FeaturedPlus = 4,

        /// <summary>
        /// Set to Featured
        /// </summary>
        [EnumDisplayName(DisplayName = "Featured")]
        Featured = 3,

        /// <summary>
        /// Set to Standard
        /// </summary>
        [EnumDisplayName(DisplayName = "Standard")]
        Standard = 2,

        /// <summary>
        /// Set to Minimized
        /// </summary>
        [EnumDisplayName(DisplayName = "Minimized")]
        Minimized = 1
    }
}

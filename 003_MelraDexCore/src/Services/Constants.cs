namespace MelraDex.Core.Services
{
    /// <summary>
    /// Named constant values that the services pass to the data layer.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Named numbers.
        /// </summary>
        public static class NumberConstants
        {
            /// <summary>
            /// Zero, e.g. the first index of a paged query.
            /// </summary>
            public const int INT_Zero = 0;
        }
    }
}

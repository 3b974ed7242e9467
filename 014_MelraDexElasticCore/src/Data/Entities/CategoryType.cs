namespace MelraDex.Elastic.Core.Data.Entities
{
    /// <summary>
    /// Defines different category types.
    /// </summary>
    public enum CategoryType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Trunk
        /// </summary>
        Trunk = 1,

        /// <summary>
        /// Branch
        /// </summary>
        Branch = 2,

        /// <summary>
        /// Leaf
        /// </summary>
        Leaf = 4
    }
}

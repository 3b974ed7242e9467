namespace MelraDex.Elastic.Core.Data.Entities
{
    /// <summary>
    /// Defines categories matrix types
    /// </summary>
    public enum MatrixType
    {
        /// <summary>
        /// No matrix
        /// </summary>
        None = 0,

        /// <summary>
        /// Matrix A
        /// </summary>
        MatrixA = 1,

        /// <summary>
        /// Matrix B
        /// </summary>
        MatrixB = 2,

        /// <summary>
        /// Matrix C
        /// </summary>
        MatrixC = 3,

        /// <summary>
        /// Matrix D
        /// </summary>
        MatrixD = 4
    }
}

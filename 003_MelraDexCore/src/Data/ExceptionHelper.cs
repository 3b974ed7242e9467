using System.Data.SqlClient;

namespace MelraDex.Core.Data
{
    /// <summary>
    /// Turns database errors into the platform's data exceptions.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Creates the data exception for a SQL Server error: a constraint violation (foreign key
        /// 547, unique index 2601, primary or unique key 2627) gives a ConstraintException, any
        /// other error a DataException. The SqlException is kept as the inner exception.
        /// </summary>
        /// <param name="exception">The SQL Server exception.</param>
        public static DataException CreateDataException(SqlException exception)
        {
            switch (exception.Number)
            {
                case 547:
                case 2601:
                case 2627:
                    return new ConstraintException(exception.Message, exception);
                default:
                    return new DataException(exception.Message, exception);
            }
        }
    }
}

/*
 * Outcome codes. Warning has no explicit value and follows Error, so it is 3.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum TaskStatusCode
    {
        #region Enumeration Members
        None = 0,
        Success = 1,
        Error = 2,
        Warning,
        #endregion Enumeration Members
    }
}

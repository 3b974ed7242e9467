/*
 * Choices numbered 0 to 6 in sequence. Combinations are separate values, not bit unions:
 * SuccessAndFailure is 3, not 0|1.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum TaskEmailNotificationSetting
    {
        #region Enumeration Members

        Success = 0,
        Failure,
        Warning,
        SuccessAndFailure,
        SuccessAndWarning,
        FailureAndWarning,
        SuccessFailureAndWarning
        
        #endregion Enumeration Members
    }
}

/*
 * Look-back windows ordered from shortest to longest: None 0, then LastMinute 1 through
 * LastThreeMonths 8.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum TimePeriod
    {
        #region	Enumeration Members

        None = 0,
        LastMinute,
        LastHour,
        LastTwelveHours,
        LastDay,
        LastWeek,
        LastThreeWeeks,
        LastMonth,
        LastThreeMonths

        #endregion	Enumeration Members
    }
}

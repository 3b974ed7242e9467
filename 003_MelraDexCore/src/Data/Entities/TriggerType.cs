/*
 * Trigger kinds numbered implicitly 1 to 5. The order is not by frequency: Hourly 3 follows Weekly
 * 2.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum TriggerType
    {
        #region Enumeration Members

        None = 0,
        DailyTrigger,
        WeeklyTrigger,
        HourlyTrigger,
        OnetimeTrigger,
        MinutelyTrigger

        #endregion Enumeration Members
    }
}

/*
 * Schedule kinds with implicit values: None 0, Onetime 1, up to Monthly 4.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum ScheduleType
    {
        None,
        Onetime,
        Daily,
        Weekly,
        Monthly
    }
}

/*
 * User status values: None 0, Status1 1 and Status2 2.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum UserStatusType
    {
        None = 0,
        Status1 = 1,
        Status2 = 2
    }
}

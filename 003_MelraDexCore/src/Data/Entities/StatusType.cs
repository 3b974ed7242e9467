/*
 * Restore is 0, so it is the default value of StatusType. Deleted is 1.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum StatusType
    {
        Restore = 0,
        Deleted = 1
    }
}

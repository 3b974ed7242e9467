/*
 * Task status codes starting at 1; Task.ToString casts its int Status to this enum for display.
 */
namespace DALMELIO.Rapid.Domain.Tasks
{
    public enum TaskType
    {
        New = 1,
        Staging = 2,
        Reviewing = 3,
        Completed = 4,
        PushToProduction = 5,
        RemoveTask = 6,
        StagingPushFailed = 7,
        ProductionPushFailed = 8,
        UpdaatingProduction = 9,
        CleanupFailed = 10
    }
}

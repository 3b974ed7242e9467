using DALMELIO.Rapid.Domain.Common;

namespace DALMELIO.Rapid.Domain.Tasks
{
    /// <summary>
    /// Storage contract of import tasks; all members come from the generic repository.
    /// </summary>
    public interface ITaskRepository : IRepository<Task>
    {
    }
}

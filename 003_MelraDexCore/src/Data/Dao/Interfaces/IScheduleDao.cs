using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for Schedule entities (adminScheduler procedures); only the inherited single-row operations are used.
    /// </summary>
    public interface IScheduleDao : IDao<Schedule>
    {
    }
}

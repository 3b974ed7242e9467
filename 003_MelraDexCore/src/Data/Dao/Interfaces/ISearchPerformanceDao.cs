using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for search timing records; only the inherited single-row operations are used.
    /// </summary>
    public interface ISearchPerformanceDao : IDao<SearchPerformance>
    {
    }
}

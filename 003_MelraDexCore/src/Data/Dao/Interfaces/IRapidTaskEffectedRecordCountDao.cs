using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface to specify methods on RapidTaskEffectedRecordCount types within Rapid system
    /// </summary>
    public interface IRapidTaskEffectedRecordCountDao : IDao<RapidTaskEffectedRecordCount>
    {
        /// <summary>
        /// Saves the count entity keyed by its task and count type.
        /// </summary>
        void SaveByTaskIdAndCountType(RapidTaskEffectedRecordCount entity);

        /// <summary>
        /// Returns every count row recorded for one task.
        /// </summary>
        RapidTaskEffectedRecordCountCollection GetRapidTaskCountsByRapidTaskId(int rapidTaskId);
    }
}

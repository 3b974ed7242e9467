using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface to specify methods on RapidLog types within Rapid system
    /// </summary>
    public interface IRapidLogDao : IDao<RapidLog>
    {
        /// <summary>
        /// Returns RapidLogs
        /// </summary>
        /// <param name="queueId">Specifies queue Id to retrieve logs for</param>
        /// <returns>RapidLogCollection</returns>
        RapidLogCollection GetByQueueId(int queueId);

    }
}

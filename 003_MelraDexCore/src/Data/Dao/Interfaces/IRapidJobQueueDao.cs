using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface to specify methods on RapidJobQueue types within Rapid system
    /// </summary>
    public interface IRapidJobQueueDao : IDao<RapidJobQueue>
    {
        /// <summary>
        /// Returns RapidJobQueues
        /// </summary>
        /// <param name="parameter">Specifies the query to retrieve queues for</param>
        /// <returns>RapidJobQueueCollection</returns>
        RapidJobQueueCollection GetRapidJobQueueCollection(RapidJobQueueQueryParameter parameter);

        /// <summary>
        /// Returns the queue action names as plain strings.
        /// </summary>
        List<string> GetRapidJobQueueActionList();
    }
}

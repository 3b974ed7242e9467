using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface to specify methods on RapidDeletedMasterData types within Rapid system
    /// </summary>
    public interface IRapidDeletedMasterDataDao : IDao<RapidDeletedMasterData>
    {
        /// <summary>
        /// Returns RapidDeletedMasterData
        /// </summary>
        /// <param name="batchSize">number of record to get in one batch</param>
        /// <returns>RapidDeletedMasterDataCollection</returns>
        RapidDeletedMasterDataCollection GetRapidDeletedMasterDataBatch(int batchSize);

        /// <summary>
        /// Takes a string of ids and returns nothing, unlike the batch-size overload above.
        /// </summary>
        void GetRapidDeletedMasterDataBatch(String ids);

    }
}

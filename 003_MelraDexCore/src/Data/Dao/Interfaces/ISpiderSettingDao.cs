using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the SpiderSetting table.
    /// </summary>
    public interface ISpiderSettingDao : IDao<SpiderSetting>
    {
        /// <summary>
        /// Gets all spider IP group Settings for a SpiderIpGroupId.
        /// </summary>
        /// <param name="ipGroupId">The spider IP group id.</param>
        /// <returns>A collection of SpiderSettings.</returns>
        SpiderSettingCollection GetSpiderSettingByGroupId(int ipGroupId);

        /// <summary>
        /// Deletes the spider setting by spider ip group id.
        /// </summary>
        /// <param name="spiderIpGroupId">The spider ip group id.</param>
        void DeleteSpiderSettingBySpiderIpGroupId(int spiderIpGroupId);

    }
}

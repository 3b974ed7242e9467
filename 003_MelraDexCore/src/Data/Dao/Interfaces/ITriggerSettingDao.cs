using MelraDex.Core.Data.Collections.SettingCollections;
using MelraDex.Core.Data.Entities.Settings;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data Access Layer that manages records in the TriggerSetting table.
	/// </summary>	
	public interface ITriggerSettingDao : IDao<TriggerSetting>
	{
		/// <summary>
		/// Gets specified triggers settings.
		/// </summary>
		/// <param name="triggerId">The trigger id.</param>
		/// <returns>The collection of trigger settings.</returns>
		TriggerSettingCollection GetTriggerSettings (int triggerId);

        /// <summary>
        /// Deletes the trigger setting list.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteTriggerSettingList(int siteId);
	}
}

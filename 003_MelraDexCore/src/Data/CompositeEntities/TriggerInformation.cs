using System;

using MelraDex.Core.Data.Collections.SettingCollections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.Trigger entity with
	/// zero or many associated core.TriggerSetting entities.
	///</summary>
	[Serializable]
	public class TriggerInformation
	{
	        /// <summary>
	        /// The setting list is created at construction, so TriggerSettings is never null for a
	        /// trigger with no settings.
	        /// </summary>
	        private TriggerSettingCollection _triggerSettings = new TriggerSettingCollection();

		#region Properties

		/// <summary>
		/// Gets or sets the core.Trigger entity property.
		///</summary>
		public Trigger Trigger { get; set; }

		/// <summary>
		/// Gets the core.TriggerSettingCollection collection property.
		///</summary>
		public TriggerSettingCollection TriggerSettings
		{
			// No setter is exposed, so settings are added to this one list.
			get { return _triggerSettings; }
		}

		#endregion

		#region Constructors

		public TriggerInformation()
		{
		}

		#endregion

		#region Methods

		#endregion
	}
}

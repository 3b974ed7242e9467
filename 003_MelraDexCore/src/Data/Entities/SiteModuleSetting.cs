using System;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - SITEMODULESETTINGS
	/// </summary>
	[Serializable]
	public class SiteModuleSetting: EntityBase
	{
		/// <summary>
		/// SITEMODULEID
		/// </summary>
		public int SiteModuleId { get; set; }

		// ** settings
		public string Name { get; set; }
		/// <summary>
		/// Name and Value are free text. Code that reads Value must parse it to whatever type the
		/// named setting needs.
		/// </summary>
		public string Value { get; set; }

	}
}

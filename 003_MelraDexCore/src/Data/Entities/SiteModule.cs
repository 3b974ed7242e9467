using System;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - SITEMODULES
	/// </summary>
	[Serializable]
	public class SiteModule : EntityBase
	{
		/// <summary>
		/// SITEID
		/// </summary>
		public int SiteId { get; set; }

		/// <summary>
		/// MODULEID
		/// </summary>
		public int ModuleId { get; set; }

		/// <summary>
		/// PANE
		/// </summary>
		public string Pane { get; set; }

		/// <summary>
		/// SORTORDER
		/// </summary>
		public int SortOrder { get; set; }
	}
}

using System;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of Action objects.
	///</summary>
	[Serializable]
	public class ActionCollection : EntityCollection<MelraDex.Core.Data.Entities.Action>
	{
		/// <summary>
		/// Action is fully qualified to avoid a clash with System.Action, since System is imported.
		/// </summary>
		public ActionCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ActionUrl objects.
	///</summary>
	[Serializable]
	public class ActionUrlCollection : EntityCollection<MelraDex.Core.Data.Entities.ActionUrl>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public ActionUrlCollection() {}
	}
}

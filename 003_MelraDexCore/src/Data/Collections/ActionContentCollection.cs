using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ActionContent objects.
	///</summary>
	[Serializable]
	public class ActionContentCollection : EntityCollection<MelraDex.Core.Data.Entities.ActionContent>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public ActionContentCollection() {}
	}
}

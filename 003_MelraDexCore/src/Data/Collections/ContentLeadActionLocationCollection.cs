using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentLeadActionLocation objects.
	///</summary>
	[Serializable]
	public class ContentLeadActionLocationCollection : EntityCollection<MelraDex.Core.Data.Entities.ContentLeadActionLocation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ContentLeadActionLocationCollection() {}
	}
}

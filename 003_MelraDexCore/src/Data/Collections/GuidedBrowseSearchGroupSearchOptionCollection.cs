using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of GuidedBrowseSearchGroupSearchOption objects.
	///</summary>
	[Serializable]
	public class GuidedBrowseSearchGroupSearchOptionCollection : EntityCollection<MelraDex.Core.Data.Entities.GuidedBrowseSearchGroupSearchOption>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public GuidedBrowseSearchGroupSearchOptionCollection() {}
	}
}

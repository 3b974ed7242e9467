using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of GuidedBrowseSearchGroup objects.
	///</summary>
	[Serializable]
	public class GuidedBrowseSearchGroupCollection : EntityCollection<MelraDex.Core.Data.Entities.GuidedBrowseSearchGroup>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public GuidedBrowseSearchGroupCollection() {}
	}
}

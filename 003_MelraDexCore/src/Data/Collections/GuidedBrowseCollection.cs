using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of GuidedBrowse objects.
	///</summary>
	[Serializable]
	public class GuidedBrowseCollection : EntityCollection<MelraDex.Core.Data.Entities.GuidedBrowse>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public GuidedBrowseCollection() {}
	}
}

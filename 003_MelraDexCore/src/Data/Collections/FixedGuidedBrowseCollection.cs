using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of FixedGuidedBrowse objects.
	///</summary>
	[Serializable]
	public class FixedGuidedBrowseCollection : EntityCollection<MelraDex.Core.Data.Entities.FixedGuidedBrowse>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public FixedGuidedBrowseCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of FixedGuidedBrowsePermutation objects.
	///</summary>
	[Serializable]
	public class FixedGuidedBrowsePermutationCollection : EntityCollection<MelraDex.Core.Data.Entities.FixedGuidedBrowsePermutation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public FixedGuidedBrowsePermutationCollection() {}
	}
}

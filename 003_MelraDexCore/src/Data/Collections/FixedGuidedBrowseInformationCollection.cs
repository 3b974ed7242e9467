using System;

using MelraDex.Core;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of FixedGuidedBrowseInformation objects.
	///</summary>
	[Serializable]
	public class FixedGuidedBrowseInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.FixedGuidedBrowseInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public FixedGuidedBrowseInformationCollection() {}
	}
}

using System;

using MelraDex.Core;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of GuidedBrowseInformation objects.
	///</summary>
	[Serializable]
	public class GuidedBrowseInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.GuidedBrowseInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public GuidedBrowseInformationCollection() {}
	}
}

/*
 * Typed, serializable collection of GuidedBrowseSearchGroupInformation composites that adds
 * nothing to its EntityCollection base.
 */
using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of GuidedBrowseSearchGroupInformation objects.
	///</summary>
	[Serializable]
	public class GuidedBrowseSearchGroupInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.GuidedBrowseSearchGroupInformation>
	{
	    /// <summary>
	    /// Parameterless constructor; the collection starts empty.
	    /// </summary>
	    public GuidedBrowseSearchGroupInformationCollection() {}
	}
}

/*
 * Typed, serializable collection of ContentLeadActionLocationInformation composites that adds
 * nothing to its EntityCollection base.
 */
using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentLeadActionLocationInformation objects.
	///</summary>
	[Serializable]
	public class ContentLeadActionLocationInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.ContentLeadActionLocationInformation>
	{
	    /// <summary>
	    /// Parameterless constructor; the collection starts empty.
	    /// </summary>
	    public ContentLeadActionLocationInformationCollection() {}
	}
}

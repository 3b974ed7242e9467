using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of Citation objects.
	///</summary>
	[Serializable]
	public class CitationCollection : EntityCollection<Citation>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public CitationCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentParameter objects.
	///</summary>
	[Serializable]
	public class ContentParameterCollection : EntityCollection<MelraDex.Core.Data.Entities.ContentParameter>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public ContentParameterCollection() {}
	}
}

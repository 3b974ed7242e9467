using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentTag objects.
	///</summary>
	[Serializable]
	public class ContentTagCollection : EntityCollection<MelraDex.Core.Data.Entities.ContentTag>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public ContentTagCollection() {}
	}
}

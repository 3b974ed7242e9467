using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentRating objects.
	///</summary>
	[Serializable]
	public class ContentRatingCollection : EntityCollection<MelraDex.Core.Data.Entities.ContentRating>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public ContentRatingCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentPageViewSummary objects.
	///</summary>
	[Serializable]
	public class ContentPageViewSummaryCollection : EntityCollection<MelraDex.Core.Data.Entities.ContentPageViewSummary>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ContentPageViewSummaryCollection() {}
	}
}

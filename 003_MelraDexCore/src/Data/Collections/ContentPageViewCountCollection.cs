using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentPageViewCount objects.
	///</summary>
	[Serializable]
	public class ContentPageViewCountCollection : EntityCollection<MelraDex.Core.Data.Entities.ContentPageViewCount>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ContentPageViewCountCollection() {}
	}
}

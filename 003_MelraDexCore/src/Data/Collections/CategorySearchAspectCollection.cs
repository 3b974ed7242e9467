using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CategorySearchAspect objects.
	///</summary>
	[Serializable]
	public class CategorySearchAspectCollection : EntityCollection<MelraDex.Core.Data.Entities.CategorySearchAspect>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CategorySearchAspectCollection() {}
	}
}

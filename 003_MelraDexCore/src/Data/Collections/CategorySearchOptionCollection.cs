using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CategorySearchOption objects.
	///</summary>
	[Serializable]
	public class CategorySearchOptionCollection : EntityCollection<MelraDex.Core.Data.Entities.CategorySearchOption>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CategorySearchOptionCollection() {}
	}
}

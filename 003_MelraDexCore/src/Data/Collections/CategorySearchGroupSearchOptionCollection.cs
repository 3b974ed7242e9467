using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CategorySearchGroupSearchOption objects.
	///</summary>
	[Serializable]
	public class CategorySearchGroupSearchOptionCollection : EntityCollection<MelraDex.Core.Data.Entities.CategorySearchGroupSearchOption>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CategorySearchGroupSearchOptionCollection() {}
	}
}

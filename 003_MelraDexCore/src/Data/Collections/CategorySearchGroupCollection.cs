using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CategorySearchGroup objects.
	///</summary>
	[Serializable]
	public class CategorySearchGroupCollection : EntityCollection<MelraDex.Core.Data.Entities.CategorySearchGroup>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CategorySearchGroupCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CategorySearchAspectContent objects.
	///</summary>
	[Serializable]
	public class CategorySearchAspectContentCollection : EntityCollection<MelraDex.Core.Data.Entities.CategorySearchAspectContent>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CategorySearchAspectContentCollection() {}
	}
}

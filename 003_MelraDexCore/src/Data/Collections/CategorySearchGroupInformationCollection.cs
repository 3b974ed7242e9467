using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CategorySearchGroupInformation objects.
	///</summary>
	[Serializable]
	public class CategorySearchGroupInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.CategorySearchGroupInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CategorySearchGroupInformationCollection() {}
	}
}

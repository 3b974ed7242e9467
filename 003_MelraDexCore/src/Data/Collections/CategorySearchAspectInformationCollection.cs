using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CategorySearchAspectInformation objects.
	///</summary>
	[Serializable]
	public class CategorySearchAspectInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.CategorySearchAspectInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CategorySearchAspectInformationCollection() {}
	}
}

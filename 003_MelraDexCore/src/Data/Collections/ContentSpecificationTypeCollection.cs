using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentSpecificationType objects.
	///</summary>
	[Serializable]
	public class ContentSpecificationTypeCollection : EntityCollection<MelraDex.Core.Data.Entities.ContentSpecificationType>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ContentSpecificationTypeCollection() {}
	}
}

/*
 * Typed, serializable collection of ContentSpecificationTypeInformation composites that adds
 * nothing to its EntityCollection base.
 */
using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentSpecificationTypeInformation objects.
	///</summary>
	[Serializable]
	public class ContentSpecificationTypeInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.ContentSpecificationTypeInformation>
	{
	    /// <summary>
	    /// Parameterless constructor; the collection starts empty.
	    /// </summary>
	    public ContentSpecificationTypeInformationCollection() {}
	}
}

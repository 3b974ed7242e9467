using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentToContentInformation objects.
	///</summary>
	[Serializable]
	public class ContentToContentInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.ContentToContentInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ContentToContentInformationCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentToContentAuto objects.
	///</summary>
	[Serializable]
	public class ContentToContentAutoCollection : EntityCollection<MelraDex.Core.Data.Entities.ContentToContentAuto>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ContentToContentAutoCollection() {}
	}
}

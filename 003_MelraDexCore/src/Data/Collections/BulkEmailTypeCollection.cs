using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of BulkEmailType objects.
	///</summary>
	[Serializable]
	public class BulkEmailTypeCollection : EntityCollection<MelraDex.Core.Data.Entities.BulkEmailType>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public BulkEmailTypeCollection() {}
	}
}

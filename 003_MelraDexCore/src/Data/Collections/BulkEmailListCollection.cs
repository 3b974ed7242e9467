using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of BulkEmailList objects.
	///</summary>
	[Serializable]
	public class BulkEmailListCollection : EntityCollection<MelraDex.Core.Data.Entities.BulkEmailList>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public BulkEmailListCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ArchivedProduct objects.
	///</summary>
	[Serializable]
	public class ArchivedProductCollection : EntityCollection<MelraDex.Core.Data.Entities.ArchivedProduct>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public ArchivedProductCollection() {}
	}
}

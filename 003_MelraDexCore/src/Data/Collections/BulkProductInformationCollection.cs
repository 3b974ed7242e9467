using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of BulkProductInformation objects.
	///</summary>
	[Serializable]
	public class BulkProductInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.BulkProductInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public BulkProductInformationCollection() {}
	}
}

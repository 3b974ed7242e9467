using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of AdvertisementType objects.
	///</summary>
	[Serializable]
	public class AdvertisementTypeCollection : EntityCollection<MelraDex.Core.Data.Entities.AdvertisementType>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public AdvertisementTypeCollection() {}
	}
}

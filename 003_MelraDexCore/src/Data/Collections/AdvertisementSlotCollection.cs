using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of AdvertisementSlot objects.
	///</summary>
	[Serializable]
	public class AdvertisementSlotCollection : EntityCollection<MelraDex.Core.Data.Entities.AdvertisementSlot>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public AdvertisementSlotCollection() {}
	}
}

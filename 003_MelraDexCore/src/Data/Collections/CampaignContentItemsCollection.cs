using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignContentItems objects.
	///</summary>
	[Serializable]
	public class CampaignContentItemsCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.CampaignContentItems>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CampaignContentItemsCollection() {}
	}
}

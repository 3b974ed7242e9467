using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignType objects.
	///</summary>
	[Serializable]
	public class CampaignTypeCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignType>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public CampaignTypeCollection() {}
	}
}

using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignSegment objects.
	///</summary>
	[Serializable]
	public class CampaignSegmentCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignSegment>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public CampaignSegmentCollection() {}
	}
}

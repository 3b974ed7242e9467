using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignUser objects.
	///</summary>
	[Serializable]
	public class CampaignUserCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignUser>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public CampaignUserCollection() {}
	}
}

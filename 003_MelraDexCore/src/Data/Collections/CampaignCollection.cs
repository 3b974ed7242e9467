using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of Campaign objects.
	///</summary>
	[Serializable]
	public class CampaignCollection : EntityCollection<MelraDex.Core.Data.Entities.Campaign>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public CampaignCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignStatistic objects.
	///</summary>
	[Serializable]
	public class CampaignStatisticCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignStatistic>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CampaignStatisticCollection() {}
	}
}

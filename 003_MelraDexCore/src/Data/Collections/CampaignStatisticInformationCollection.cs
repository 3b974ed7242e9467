using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignStatisticInformation objects.
	///</summary>
	[Serializable]
	public class CampaignStatisticInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.CampaignStatisticInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CampaignStatisticInformationCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignLog objects.
	///</summary>
	[Serializable]
	public class CampaignLogCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignLog>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public CampaignLogCollection() {}
	}
}

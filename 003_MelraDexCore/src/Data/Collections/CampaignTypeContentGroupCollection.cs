using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignTypeContentGroup objects.
	///</summary>
	[Serializable]
	public class CampaignTypeContentGroupCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignTypeContentGroup>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CampaignTypeContentGroupCollection() {}
	}
}

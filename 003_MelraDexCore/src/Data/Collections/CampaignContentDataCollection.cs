using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignContentData objects.
	///</summary>
	[Serializable]
	public class CampaignContentDataCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignContentData>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CampaignContentDataCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignRecipient objects.
	///</summary>
	[Serializable]
	public class CampaignRecipientCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignRecipient>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CampaignRecipientCollection() {}
	}
}

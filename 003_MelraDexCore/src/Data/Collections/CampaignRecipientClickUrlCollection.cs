using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignRecipientClickUrl objects.
	///</summary>
	[Serializable]
	public class CampaignRecipientClickUrlCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignRecipientClickUrl>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CampaignRecipientClickUrlCollection() {}
	}
}

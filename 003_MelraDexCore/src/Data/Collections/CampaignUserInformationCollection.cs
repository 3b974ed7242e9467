using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignUserInformation objects.
	///</summary>
	[Serializable]
	public class CampaignUserInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.CampaignUserInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CampaignUserInformationCollection() {}
	}
}

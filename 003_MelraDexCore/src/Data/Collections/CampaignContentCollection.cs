using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignContent objects.
	///</summary>
	[Serializable]
	public class CampaignContentCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignContent>
	{
	    /// <summary>
	    /// The class is CampaignContentCollection, although the file is named for campaign type
	    /// content.
	    /// </summary>
	    public CampaignContentCollection() {}
	}
}

using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignTypeEmailTemplate objects.
	///</summary>
	[Serializable]
	public class CampaignTypeEmailTemplateCollection : EntityCollection<MelraDex.Core.Data.Entities.CampaignTypeEmailTemplate>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public CampaignTypeEmailTemplateCollection() {}
	}
}

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CampaignRecipientInformation objects.
	///</summary>
	public class CampaignRecipientInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.CampaignRecipientInformation>
	{
	    /// <summary>
	    /// This class has no Serializable attribute, unlike most collections here.
	    /// </summary>
	    public CampaignRecipientInformationCollection() {}
	}
}

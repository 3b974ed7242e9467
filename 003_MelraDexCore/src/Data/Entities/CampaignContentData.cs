/*
 * Places one content id within a campaign's content group at a given SortOrder.
 */
namespace MelraDex.Core.Data.Entities
{
	public class CampaignContentData : EntityBase
	{
		public int CampaignId { get; set; }
		public int CampaignTypeContentGroupId { get; set; }
		public int ContentId { get; set; }
		public int SortOrder { get; set; }
	}
}

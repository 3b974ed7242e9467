/*
 * Describes a kind of bulk email by its name, provider, site and optional per-user email limit.
 * Four flags mark it as vendor-specific, site-content driven, unique per user or recurring.
 */
namespace MelraDex.Core.Data.Entities
{
	public class BulkEmailType : EntityBase
	{
		public string Name { get; set; }
		public bool VendorSpecific { get; set; }
		public bool SiteContentDriven { get; set; }
		public bool UniquePerUser { get; set; }
		public bool Recurring { get; set; }
		public int? EmailsPerUser { get; set; }
		public EmailProvider EmailProvider { get; set; }
		public int SiteId { get; set; }
	}
}

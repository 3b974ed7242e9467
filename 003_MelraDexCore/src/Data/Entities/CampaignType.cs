/*
 * Defines a campaign type with the same flags and per-user limit as a bulk email type. It adds a
 * default sender name and address, a subject, an optional schedule and a switch for capping
 * recipients.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Represents a campaign type
	/// </summary>
	[Serializable]
	public class CampaignType : EntityBase
	{
		/// <summary>
		/// Id of the bulk email type this campaign type is built on.
		/// </summary>
		public int BulkEmailTypeId { get; set; }
		public string Name { get; set; }
		public bool VendorSpecific { get; set; }
		public bool SiteContentDriven { get; set; }
		public bool UniquePerUser { get; set; }
		public bool Recurring { get; set; }
		public int? EmailsPerUser { get; set; }
		public EmailProvider EmailProvider { get; set; }
		public int SiteId { get; set; }
		public string FromName { get; set; }
		public string FromEmail { get; set; }
		public string EmailSubject { get; set; }
		public int? ScheduleId { get; set; }
        public bool RecipientsCappedEnabled { get; set; }
	}
}

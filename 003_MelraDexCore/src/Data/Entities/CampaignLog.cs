/*
 * One log entry for a campaign, holding event name, severity, provider id, a status, a message and
 * a timestamp.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class CampaignLog : EntityBase
	{
		public int CampaignId { get; set; }
		public string Event { get; set; }
		public string Severity { get; set; }
		public string ProviderId { get; set; }
		public CampaignStatus Status { get; set; }
		public string Message { get; set; }
		public DateTime Timestamp { get; set; }
	}
}

/*
 * Holds one campaign's counts of hard and soft bounces, unsubscribes, forwards, forward opens,
 * opens, clicks, unique clicks and emails sent. Each count is a 32-bit int.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class CampaignStatistic : EntityBase
	{
		public int CampaignId { get; set; }

		public int HardBounces { get; set; }

		public int SoftBounces { get; set; }

		public int Unsubscribes { get; set; }

		public int Forwards { get; set; }

		public int ForwardsOpens { get; set; }

		public int Opens { get; set; }

		public int Clicks { get; set; }

		public int UniqueClicks { get; set; }

		public int EmailsSent { get; set; }
	}
}

/*
 * Links a campaign to one segment by their ids.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class CampaignSegment : EntityBase
	{
		public int CampaignId { get; set; }
		public int SegmentId { get; set; }
	}
}

/*
 * Ties a site to a list id kept by an email provider.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class BulkEmailList : EntityBase
	{
		public int SiteId { get; set; }
		public EmailProvider Provider { get; set; }
		public string ProviderListId { get; set; }
	}
}

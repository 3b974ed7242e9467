/*
 * Captures one tracking record tying a product, category, vendor and action to a visitor's user
 * id, source, ISO code, IP address, user agent, languages and referring URL.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class ProductTrackingInfo : EntityBase
	{

		public int ProductId { get; set; }

		public int CategoryId { get; set; }

		public int VendorId { get; set; }

		public int ActionId { get; set; }

		public string Source { get; set; }

		public string IsoCode { get; set; }

		public int UserId { get; set; }

		public string IpAddress { get; set; }

		public string UserAgentName { get; set; }

		public string UserLanguages { get; set; }

		public string ReferringUrl { get; set; }
	}
}

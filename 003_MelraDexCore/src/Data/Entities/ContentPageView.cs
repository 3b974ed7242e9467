using System;

using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Repersents the entity to track the how many times a specific content item is view on what page and and date with Vendor
	/// </summary>
	[System.Serializable]
	public class ContentPageView : EntityBase
	{
		public int SiteId { get; set; }
		public int PageId { get; set; }
		/// <summary>
		/// Null when the view is not tied to a vendor.
		/// </summary>
		public Nullable<int> VendorId { get; set; }
		public DateTime Timestamp { get; set; }
		public ContentType ContentTypeId { get; set; }
		public int ContentId { get; set; }
		public string IP { get; set; }
        /// <summary>
        /// Nullable, so a row can keep the IP string without a numeric form, for example when no
        /// numeric value was supplied.
        /// </summary>
        public long? IPNumeric { get; set; }
    }
}

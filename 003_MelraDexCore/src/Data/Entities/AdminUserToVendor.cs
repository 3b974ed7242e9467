/*
 * Links an admin user to a vendor on a given site by their ids, and can copy itself or render
 * itself as text.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class AdminUserToVendor : EntityBase
	{
		public int UserId { get; set; }
		public int VendorId { get; set; }
        public int SiteId { get; set; }

		public AdminUserToVendor Clone()
		{
			// The shallow copy keeps the source's Id.
			return (AdminUserToVendor) MemberwiseClone();
		}

		public override string ToString()
		{
			StringBuilder textString = new StringBuilder(base.ToString());

			// Labels are written as they stand: "UserId =" has no space before its value and
			// "siteId" is lower-case.
			textString.AppendFormat("\nUserId ={0}", UserId);
			textString.AppendFormat("\nVendorId = {0}", VendorId);
            textString.AppendFormat("\nsiteId = {0}", SiteId);

			return textString.ToString();
		}
	}
}

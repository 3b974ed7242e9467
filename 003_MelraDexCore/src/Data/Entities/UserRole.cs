using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - USERROLES
	/// </summary>
	[Serializable]
	public class UserRole: EntityBase
	{
		/// <summary>
		/// USERID
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// ROLEID
		/// </summary>
		public int RoleId { get; set; }

		/// <summary>
		/// SITEID
		/// </summary>
		public int? SiteId { get; set; }

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nUserId ={0}", this.UserId);
			builder.AppendFormat("\nRoleId = {0}", this.RoleId);
			// A null SiteId prints as empty. A null SiteId is a valid value, because the column is
			// nullable.
			builder.AppendFormat("\nSiteId = {0}", this.SiteId);

			return builder.ToString();
		}

	}
}

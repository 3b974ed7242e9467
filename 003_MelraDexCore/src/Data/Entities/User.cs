using System;
using System.Text;
using MelraDex.Core.Data.Collections;


namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - USERS
	/// </summary>
	[Serializable]
	public class User: EntityBase
	{
		/// <summary>
		/// ASPNETUSERID - PFK1
		/// </summary>
		public Guid? AspnetUserId { get; set; }

		/// <summary>
		/// SALUTATION - FK2, a null value is representative of a base salutation ('Mr., M.,' etc.)
		/// </summary>
		public int? Salutation { get; set; }

		/// <summary>
		/// FIRSTNAME
		/// </summary>
		public string FirstName { get; set; }

		/// <summary>
		/// LASTNAME
		/// </summary>
		public string LastName { get; set; }

		/// <summary>
		/// Backing field explicitly defaulted to false, so a new User gets plain-text email until
		/// EmailHtml is set.
		/// </summary>
		private bool _emailHtml = false;

		/// <summary>
		/// HTMLEMAILENABLED - Defaults to false (Text) - temporary until all of the client systems are updated.
		/// </summary>
		public bool EmailHtml
		{
			get { return _emailHtml; }
			set { _emailHtml = value; }
		}

		/// <summary>
		/// ISSUPERUSER
		/// </summary>
		public bool IsSupperUser { get; set; }

		/// <summary>
		/// STATUSTYPEID
		/// </summary>
		public UserStatusType StatusTypeId { get; set; }

		/// <summary>
		/// COUNTRYID
		/// </summary>
		public int CountryId { get; set; }

		/// <summary>
		/// 2FA Enabled
		/// </summary>
		public bool TwoFactorAuthEnabled { get; set; }

		/// <summary>
		/// Clone the User data - shallow copy.
		/// </summary>
		/// <returns></returns>
		public User Clone()
		{
			// Shallow copy. AspnetUserId and Salutation are nullable value types and are copied by
			// value, and the strings are shared.
			return (User)base.MemberwiseClone();
		}

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(base.ToString());

			// A null AspnetUserId prints as empty. Salutation, status, country and 2FA are not
			// printed.
			builder.AppendFormat("\nAspnetUserId ={0}", this.AspnetUserId);
			builder.AppendFormat("\nFirstName = {0}", this.FirstName);
			builder.AppendFormat("\nLastName = {0}", this.LastName);
			// The property is spelled IsSupperUser. Renaming it would break callers and any
			// binding by name.
			builder.AppendFormat("\nIsSupperUser = {0}", this.IsSupperUser);

			return builder.ToString();
		}
	}
}

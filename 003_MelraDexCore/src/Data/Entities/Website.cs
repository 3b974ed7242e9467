using System.Text;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - WEBSITES
	/// </summary>
	[System.Serializable]
	public class Website : EntityBase
	{
		/// <summary>
		/// CONTACTTYPEID
		/// </summary>
		public ContactType ContactType { get; set; }

		/// <summary>
		/// URLDISPLAYNAME
		/// </summary>
		public string UrlDisplayName { get; set; }

		/// <summary>
		/// URLID
		/// </summary>
		public int? UrlId { get; set; }

		/// <summary>
		/// Shallow copy.
		/// </summary>
		/// <returns></returns>
		public Website Clone()
		{
			// Shallow copy. The ContactType enum and UrlId are copied by value, and UrlDisplayName
			// is shared.
			return (Website)this.MemberwiseClone();
		}

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(base.ToString());

			// Only UrlDisplayName is printed. ContactType and UrlId are not shown.
			builder.AppendFormat("\nUrlDisplayName ={0}", this.UrlDisplayName);

			return builder.ToString();
		}

	}
}

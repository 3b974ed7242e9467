using System.Text;

using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Represents generic urls regardless of whether it's a physical url or a link.  Other entities (msc_Content for example)
	/// should reference urls by it's Id value.
	/// </summary>
	[System.Serializable]
	public class Url : EntityBase
	{
		/// <summary>
		/// URLNAME.
		/// </summary>
		public string UrlName { get; set; }

		/// <summary>
		/// URLTEXT - the display name for the url.
		/// </summary>
		public string UrlText { get; set; }

		/// <summary>
		/// URLTYPEID - always returns a value.
		/// </summary>
		public UrlType UrlTypeId { get; set; }

		/// <summary>
		/// Not printed by ToString.
		/// </summary>
		public bool NewWindow { get; set; }

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nUrlName = {0}", this.UrlName);
			builder.AppendFormat("\nUrlText = {0}", this.UrlText);
			// UrlTypeId is an enum, so it prints by member name.
			builder.AppendFormat("\nUrlTypeId = {0}", this.UrlTypeId);

			return builder.ToString();
		}

	}
}

using System.Text;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Salutation
	/// </summary>
	[System.Serializable]
	public class Salutation : EntityBase
	{
		/// <summary>
		/// TEXT
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// SORTORDER
		/// </summary>
		public int? SortOrder { get; set; }

		/// <summary>
		/// Override ToString to help with debugging
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// A null SortOrder formats as an empty string, so the line shows "SortOrder = " with
			// nothing after it.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nText = {0}", this.Text);
			builder.AppendFormat("\nSortOrder = {0}", this.SortOrder);

			return builder.ToString();
		}
	}
}

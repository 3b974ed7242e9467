using System.Text;

namespace MelraDex.Core.Data.Entities.Settings
{
	/// <summary>
	/// Setting tied to a content-to-content link by ContentToContentId.
	/// </summary>
	[System.Serializable]
	public class ContentToContentSetting : SettingBase
	{
		/// <summary>
		/// CONTENTTOCONTENTSID
		/// </summary>
		public int ContentToContentId { get; set; }

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(base.ToString());

			// Plain concatenation instead of AppendFormat. The result is the same.
			builder.Append("\nContentToContentId = " + this.ContentToContentId.ToString());

			return builder.ToString();
		}
	}
}

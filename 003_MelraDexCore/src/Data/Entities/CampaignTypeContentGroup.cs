/*
 * Describes a content group within a campaign type: its content type, name, title, content count
 * limits and truncation length. It can also render these as text.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class CampaignTypeContentGroup : EntityBase
	{
		public int CampaignTypeId { get; set; }
		public ContentType ContentType { get; set; }
		public string Name { get; set; }
		public string Title { get; set; }
		public int MinContent { get; set; }
		/// <summary>
		/// MaxContent is nullable while MinContent is not.
		/// </summary>
		public int? MaxContent { get; set; }
		public int TruncationLength { get; set; }
		/// <summary>
		/// Unlike the other entities, labels here have no "=", so MinContent 2 adds a newline
		/// followed by "MinContent 2". A null MaxContent prints as an empty value.
		/// </summary>
		public override string ToString()
		{
			StringBuilder textString = new StringBuilder(base.ToString());
			textString.AppendFormat("\nCampaignTypeId {0}", CampaignTypeId);
			textString.AppendFormat("\nContentType {0}", ContentType);
			textString.AppendFormat("\nName {0}", Name);
			textString.AppendFormat("\nTitle {0}", Title);
			textString.AppendFormat("\nMinContent {0}", MinContent);
			textString.AppendFormat("\nMaxContent {0}", MaxContent);
			textString.AppendFormat("\nTruncationLength {0}", TruncationLength);
			return textString.ToString();
		}
	}
}

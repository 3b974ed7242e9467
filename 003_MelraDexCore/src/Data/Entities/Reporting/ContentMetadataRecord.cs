using System;

namespace MelraDex.Core.Data.Entities.Reporting
{
	/// <summary>
	/// Entity Container for the Content Metadata data returned from the uspML_rpt_ContentEditReport method.
	/// </summary>
	[Serializable]
	public class ContentMetadataRecord: ContentMetadata
	{
		#region ** properties **

		/// <summary>
		/// Report-only fields added on top of ContentMetadata. The two DateTime fields are
		/// non-nullable, so a missing date reads as DateTime.MinValue.
		/// </summary>
		public String ContentName { get; set; }

		public String SiteName { get; set; }

		public DateTime ContentCreated { get; set; }

		public DateTime ContentModified { get; set; }
		
		#endregion // ** properties **
	}
}

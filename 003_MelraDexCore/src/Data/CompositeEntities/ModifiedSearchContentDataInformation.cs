using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ModifiedSearchContentDataInformation will bring back all the information needed for taking a affected Content Use ContentBinder
	/// </summary>
	[Serializable]
	public class ModifiedSearchContentDataInformation
	{
		/// <summary>
		/// AffectedContentType
		/// </summary>
		public ContentType AffectedContentType
		{ get; set; }

		/// <summary>
		/// ChangedContentType
		/// </summary>
		public ContentType ChangedContentType
		{ get; set; }

		/// <summary>
		/// ChangedContentId
		/// </summary>
		public int ChangedContentId
		{ get; set; }
	}
}

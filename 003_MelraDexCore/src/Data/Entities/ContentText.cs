using System;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Represents the searchable text of a content item.
	/// </summary>
	[Serializable]
	public class ContentText : ContentTextBase
	{
		/// <summary>
		/// Gets or sets the search content text.
		/// </summary>
		/// <value>The search content text.</value>
		public string SearchContentText { get; set; }
	}
}

using System;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Storing forum thread list query parameters in this entity to make  
	/// sure that the sas provider method signature do not hamper its compatibility  
	/// in future when new parameters will be added
	/// </summary>
	[Serializable]
	public class ForumThreadListQueryParameter
	{
		public int SiteId { get; set; }
		public int StartIndex { get; set; }
		public int EndIndex { get; set; }
		public List<int> ForumTopicIds { get; set; }
		public string SortBy { get; set; }
		public string SortOrder { get; set; }
		public List<int> ManualListingForumThreadIds { get; set; }
		public int? MaximumThreads { get; set; }

		/// <summary>
		/// Both lists start empty and not null, so callers can add ids or count them straight away;
		/// MaximumThreads null means no limit has been set.
		/// </summary>
		public ForumThreadListQueryParameter()
		{
			// With StartIndex and EndIndex both zero, the range stays unset until the caller fills
			// it in.
			SiteId = 0;
			StartIndex = 0;
			EndIndex = 0;
			ForumTopicIds =  new List<int>();
			SortBy = string.Empty;
			SortOrder = string.Empty;
			ManualListingForumThreadIds = new List<int>();
			MaximumThreads = null;
		}
	}
}

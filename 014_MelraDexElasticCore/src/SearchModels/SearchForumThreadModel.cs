/*
 * Forum thread model with its own site, id, URL and name fields, since it does not inherit
 * SearchBaseModel. Posts are embedded as SearchForumPostModel items, and the thread has its own
 * status value.
 */
#region

using System.Collections.Generic;

#endregion

namespace MelraDex.Elastic.Core.SearchModels
{
    public class SearchForumThreadModel
    {
        #region Properties

        public int SiteId { get; set; }
        public int ContentId { get; set; }
        public string FixedUrl { get; set; }
        public string ContentName { get; set; }
        public string UserFirstName { get; set; }
        public string Nickname { get; set; }
        public string ForumTitle { get; set; }
        public string ForumDescription { get; set; }
        public int Status { get; set; }
        public List<SearchForumPostModel> Posts { get; set; }

        #endregion
    }
}

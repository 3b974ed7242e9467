/*
 * Forum thread fields added to the SiteId and ContentId inherited from BaseElasticModel;
 * ForumThreadStatus is stored as text.
 */
namespace MelraDex.Core.ElasticModels
{
    public class ElasticForumModel : BaseElasticModel
    {
        public string FixedUrl { get; set; }
        public string ContentName { get; set; }
        public string ForumThreadStatus { get; set; }
        public string UserFirstName { get; set; }
        public string UserNickname { get; set; }
        public string ForumTitle { get; set; }
        public string ForumDescription { get; set; }
    }
}

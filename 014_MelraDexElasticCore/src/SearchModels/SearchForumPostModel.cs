/*
 * One forum post as held inside a thread model: poster names, subject, body, an integer status and
 * an admin note.
 */
namespace MelraDex.Elastic.Core.SearchModels
{
    public class SearchForumPostModel
    {
        #region Properties

        public int ContentId { get; set; }
        public string UserFirstName { get; set; }
        public string Nickname { get; set; }
        public string Subject { get; set; }
        public string Post { get; set; }
        public int Status { get; set; }
        public string AdminNote { get; set; }

        #endregion
    }
}

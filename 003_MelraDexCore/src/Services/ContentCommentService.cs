using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Comments that visitors leave on content (article comments).
    /// </summary>
    public class ContentCommentService : ServiceBase
    {
        /// <summary>
        /// Deletes all content comments of the site.
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteCommentsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IArticleCommentDao>().DeleteArticleComment(siteId);
        }
    }
}

using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Associations between content items (content to content links and their settings).
    /// </summary>
    public class AssociationService : ServiceBase
    {
        /// <summary>
        /// Deletes the content associations of the site; the settings go before the links they
        /// belong to.
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteAssociationsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IContentToContentSettingDao>().DeleteContentToContentSettings(siteId);
            DaoFactory.CreateDao<IContentToContentDao>().DeleteContentToContent(siteId);
        }
    }
}

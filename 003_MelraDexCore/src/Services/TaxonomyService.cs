using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// The site's tag taxonomy: the tags and the content tagged with them.
    /// </summary>
    public class TaxonomyService : ServiceBase
    {
        /// <summary>
        /// Resets the taxonomy of the site: the content associations onto the tags are dropped
        /// first, then the tags themselves. Running it again finds nothing left to delete.
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void ResetTaxonomy(int siteId)
        {
            DaoFactory.CreateDao<IContentTagDao>().DeleteContentTags(siteId);
            DaoFactory.CreateDao<ITagDao>().DeleteTags(siteId);
        }
    }
}

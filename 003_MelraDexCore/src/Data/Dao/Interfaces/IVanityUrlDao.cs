using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Caching;
namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer for vanity URLs, short addresses resolved per site; the delete clears
    /// cached results, as ClearCache marks.
    /// </summary>
    public interface IVanityUrlDao : IDao<VanityUrl>
    {
        /// <summary>
        /// Deletes all vanity URLs for the site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        [ClearCache(false)]
        void DeleteVanityUrlBySiteId(int siteId);

        /// <summary>
        /// Gets the VanityURL by URL and site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="shortUrl">The short URL.</param>
        /// <returns></returns>
        VanityUrl GetVanityUrlBySiteIdAndShortUrl(int siteId, string shortUrl);

        /// <summary>
        /// Gets the vanity URLs by site id list.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns></returns>
        VanityUrlCollection GetVanityUrlsBySiteIdList(int siteId, int startIndex, int endIndex);

        /// <summary>
        /// Gets the name of the display page and display page Id (Contentid of CategoryId) for a vanity URL id.
        /// </summary>
        /// <param name="siteId">The site Id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns></returns>
        VanityInformationCollection GetVanityInformationBySiteIdList(int siteId, int startIndex, int endIndex);
    }
}

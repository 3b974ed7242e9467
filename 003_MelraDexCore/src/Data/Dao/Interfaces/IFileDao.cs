using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="File" /> objects.
    /// </summary>
    public interface IFileDao : IDao<Data.Entities.File>
    {
        #region Public Methods

        /// <summary>
        /// Gets the list of all files for a site.
        /// </summary>
        /// <param name="siteId">The id of the site for which files are to be retrieved.</param>
        /// <returns>The list of files for specified site.</returns>
        FileCollection GetFilesBySiteId(int siteId);

        /// <summary>
        /// Searches in file properties for the specified text and retrieves the relevant records.
        /// </summary>
        /// <param name="siteId">The id of the site.</param>
        /// <param name="search">The text to be searched.</param>
        /// <param name="numberOfItems">The maximum number of items to be retrieved.</param>
        /// <returns>The relevant file records.</returns>
        FileCollection GetFilteredFiles(int siteId, string search, int numberOfItems);

        /// <summary>
        /// Deleted the files for the supplied site id.
        /// </summary>
        /// <param name="siteId">The id of the site.</param>
        [ClearCache(false)]
        void DeleteFiles(int siteId);

        /// <summary>
        /// Gets the file by file name.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>The file by file name.</returns>
        File GetFilesByFileName(string fileName, int siteId);

        /// <summary>
        /// Gets one page of the files of a site, by page index and page size.
        /// </summary>
        FileCollection GetFilesBySiteIdPageIndexPageSize(int siteId, int pageIndex, int pageSize);

        /// <summary>
        /// Gets files of a site whose name matches the search text, returning at most selectLimit
        /// rows.
        /// </summary>
        FileCollection GetFilesBySiteIdLikeFileName(int siteId, string searchText, int selectLimit);

        #endregion Public Methods
    }
}

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// The IFileService interface.
    /// </summary>
    public interface IFileService
    {
        #region File Methods

        #region Get File Methods

        #region GetFile Method

        /// <summary>
        /// The GetFile method retrieves the specified file corresponding to the file id.
        /// </summary>
        /// <param name="id">The unique file key.</param>
        /// <returns>File</returns>
        File GetFile(int id);

        #endregion

        #region GetFilesBySiteId Method

        /// <summary>
        /// The GetFilesBySiteId method retrieves the specified file collection corresponding to the siteId.
        /// </summary>
        /// <param name="siteId">The unique siteId key.</param>
        /// <returns>FileCollection</returns>
        FileCollection GetFilesBySiteId(int siteId);

        #endregion

        #region GetFilesWithPaging Method

        /// <summary>
        /// The GetFilesWithPaging method retrieves the specified file collection corresponding to the siteId and other filter options.
        /// </summary>
        /// <param name="siteId">The unique siteId key.</param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns>FileCollection</returns>
        FileCollection GetFilesWithPaging(int siteId, int pageIndex, int pageSize);

        #endregion

        #region GetFilesLikeFileName Method

        /// <summary>
        /// The GetFilesLikeFileName method retrieves the specified file collection corresponding to the siteId and other filter options.
        /// </summary>
        /// <param name="siteId">The unique siteId key.</param>
        /// <param name="searchText"></param>
        /// <param name="selectLimit"></param>
        /// <returns>FileCollection</returns>
        FileCollection GetFilesLikeFileName(int siteId, string searchText, int selectLimit);

        #endregion

        #endregion

        #region Save Methods

        #region SaveFile Method

        /// <summary>
        /// The SaveFile method persists the file specified by the file entity into the database.
        /// </summary>
        /// <param name="file">The file entity.</param>
        void SaveFile(File file);

        #endregion
        #endregion

        #region GetFilteredFiles

        /// <summary>
        /// Filtered by a search string and limited by numberOfItems. It is not paged.
        /// </summary>
        FileCollection GetFilteredFiles(int siteId, string search, int numberOfItems);

        #endregion

        #endregion
    }
}

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Thin service over the file data access object; each call makes a fresh data access object
    /// through DaoFactory and passes its arguments on unchanged, so paging, limits and matching
    /// rules are those of the data layer.
    /// </summary>
    public class FileService : ServiceBase, IFileService
    {
        /// <summary>
        ///  Saves a file entity to the database.
        /// </summary>
        /// <param name="file">File to be saved</param>
        public void SaveFile(File file)
        {
            DaoFactory.CreateDao<IFileDao>().Save(file);
        }

        /// <summary>
        /// Gets the File available for the given siteId
        /// </summary>
        /// <param name="siteId">SiteId</param>
        public FileCollection GetFilesBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IFileDao>().GetFilesBySiteId(siteId);
        }

        /// <summary>
        /// Gets the File available for the given file id.
        /// </summary>
        /// <param name="id">File id</param>
        /// <returns>File entity</returns>
        public File GetFile(int id)
        {
            return DaoFactory.CreateDao<IFileDao>().GetById(id);
        }

        /// <summary>
        /// Gets a list of files by the given search criteria.
        /// </summary>
        /// <param name="siteId">Site Id the file is saved against</param>
        /// <param name="search">Search Term</param>
        /// <param name="numberOfItems">Number of Items</param>
        public FileCollection GetFilteredFiles(int siteId, string search, int numberOfItems)
        {
            return DaoFactory.CreateDao<IFileDao>().GetFilteredFiles(siteId, search, numberOfItems);
        }


        /// <summary>
        /// Delete all Files for the given siteid.
        /// </summary>
        /// <param name="siteId"></param>
        internal void DeleteFiles(int siteId)
        {
            // Internal so that a whole site's files are deleted only from inside this assembly, as
            // the site reset in DataResetService does.
            DaoFactory.CreateDao<IFileDao>().DeleteFiles(siteId);
        }

        /// <summary>
        /// Gets the File available for the given siteId with paging
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <param name="pageIndex">Page Index</param>
        /// <param name="pageSize">Page Size</param>
        /// <returns>Collection of files</returns>
        public FileCollection GetFilesWithPaging(int siteId, int pageIndex, int pageSize)
        {
            // Passes pageIndex and pageSize straight through; whether the first page is index 0 or
            // 1 is decided by the data layer.
            return DaoFactory.CreateDao<IFileDao>().GetFilesBySiteIdPageIndexPageSize(siteId, pageIndex, pageSize);
        }

        /// <summary>
        /// Looks up files for one site whose name matches searchText, returning no more than
        /// selectLimit rows.
        /// </summary>
        public FileCollection GetFilesLikeFileName(int siteId, string searchText, int selectLimit)
        {
            return DaoFactory.CreateDao<IFileDao>().GetFilesBySiteIdLikeFileName(siteId, searchText, selectLimit);
        }

    }
}

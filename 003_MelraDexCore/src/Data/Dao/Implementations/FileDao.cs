/*
 * Stores file records, meaning a site id, a file name and a MIME type, and lists them by site,
 * with variants for a text search with an item count, a paged list with a total count, and a
 * file-name search with a limit. BaseDao supplies the single-row operations through the overrides,
 * and every query reads rows through the shared PopulateEntityFromReader. GetFilesByFileName
 * returns one record or null, and the list methods return a collection that may be empty. The
 * Entities namespace is not imported here, so the File entity is written with its full name
 * throughout.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
    internal sealed class FileDao : BaseDao<MelraDex.Core.Data.Entities.File>, IFileDao
    {
        #region Overrides of BaseDao<File>

        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddFile"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetFileDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateFile"; }
        }
        
        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteFile"; }
        }
        

        /// <summary>
        /// Binds site id, file name and MIME type after the base parameters, under the names the
        /// write procedures declare.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, MelraDex.Core.Data.Entities.File entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "fileName", DbType.String, entity.FileName);
            db.AddInParameter(command, "mimeType", DbType.String, entity.MimeType);
        }

        /// <summary>
        /// All three columns are read with non-nullable accessors.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, MelraDex.Core.Data.Entities.File entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetInt32("site_id");
            entity.FileName = reader.GetString("file_name");
            entity.MimeType = reader.GetString("mime_type");
        }

        #endregion

        /// <summary>
        /// Returns every file row the procedure yields for the site, or an empty collection.
        /// </summary>
        public FileCollection GetFilesBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminPlatform_GetFileBySiteIdList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            var files = new FileCollection();

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var file = new MelraDex.Core.Data.Entities.File();
                    PopulateEntityFromReader(dr, file);
                    files.Add(file);
                }
            }

            return files;
        }

        /// <summary>
        /// The search text and numberOfItems go to the procedure unchanged; how the text matches
        /// and how the count limits the rows is decided there.
        /// </summary>
        public FileCollection GetFilteredFiles(int siteId, string search, int numberOfItems)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminPlatform_GetFileBySiteIdSearchList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.AddInParameter(cmd, "search", DbType.String, search);
            db.AddInParameter(cmd, "numberOfItems", DbType.Int32, numberOfItems);

            var files = new FileCollection();

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var file = new MelraDex.Core.Data.Entities.File();
                    PopulateEntityFromReader(dr, file);
                    files.Add(file);
                }
            }

            return files;
        }

        /// <summary>
        /// Deletes file records for one site in a single call and returns nothing.
        /// </summary>
        public void DeleteFiles(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminPlatform_DeleteFilesList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Returns the first matching row, or null when there is none; any further rows are
        /// ignored.
        /// </summary>
        public MelraDex.Core.Data.Entities.File GetFilesByFileName(string fileName, int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminPlatform_GetFilesByFileName");
            db.AddInParameter(cmd, "fileName", DbType.String, fileName);
            db.AddInParameter(cmd, "siteId", DbType.String, siteId);

            MelraDex.Core.Data.Entities.File file = null;

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                if (dr.Read())
                {
                    file = new MelraDex.Core.Data.Entities.File();
                    PopulateEntityFromReader(dr, file);
                }
            }

            return file;
        }

        /// <summary>
        /// Returns one page of a site's files and stores the procedure's total row count on the
        /// collection, so callers can work out the number of pages.
        /// </summary>
        public FileCollection GetFilesBySiteIdPageIndexPageSize(int siteId, int pageIndex, int pageSize)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminPlatform_GetFileBySiteIdPageIndexPageSizeList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.AddInParameter(cmd, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(cmd, "pageSize", DbType.Int32, pageSize);
            // The output parameter is registered with size 4, the byte size of an Int32.
            db.AddOutParameter(cmd, "totalCount", DbType.Int32,4);

            var files = new FileCollection();

            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var file = new MelraDex.Core.Data.Entities.File();
                    PopulateEntityFromReader(dr, file);
                    files.Add(file);
                }
            }
            // This read stays after the using block because a stored procedure's output parameter
            // values are only filled in once the reader has been closed.
            files.TotalCount = (int?) db.GetParameterValue(cmd, "totalCount");
            return files;
        }

        /// <summary>
        /// The search text and selectLimit go to the procedure unchanged; the empty-collection
        /// result covers the case where no name matches.
        /// </summary>
        public FileCollection GetFilesBySiteIdLikeFileName(int siteId, string searchText, int selectLimit)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("adminPlatform_GetFileBySiteIdLikeFileNameList");
            db.AddInParameter(cmd, "siteId", DbType.Int32, siteId);
            db.AddInParameter(cmd, "searchText", DbType.String, searchText);
            db.AddInParameter(cmd, "selectLimit", DbType.Int32, selectLimit);

            var files = new FileCollection();
            
            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (dr.Read())
                {
                    var file = new MelraDex.Core.Data.Entities.File();
                    PopulateEntityFromReader(dr, file);
                    files.Add(file);
                }
            }

            return files;
        }
    }
}

using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Deletes a site's rows from one table, named in the "DataResets" configuration section.
    /// </summary>
    public class SiteDataResetDao
    {
        private readonly string _tableName;

        /// <summary>
        /// Initializes a new instance for the given table.
        /// </summary>
        /// <param name="tableName">Name of the table whose rows carry a SiteId column.</param>
        public SiteDataResetDao(string tableName)
        {
            _tableName = tableName;
        }

        /// <summary>
        /// Deletes the rows of the table that belong to the given site.
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteSiteDataBySiteId");
            database.AddInParameter(command, "tableName", DbType.String, _tableName);
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }
    }
}

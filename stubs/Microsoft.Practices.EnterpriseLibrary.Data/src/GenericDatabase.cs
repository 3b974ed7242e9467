// Stand-in for Enterprise Library Data Access: GenericDatabase, a Database over any ADO.NET provider
// factory (here MySqlConnector for the MariaDB stand-in). See README stubs/.
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class GenericDatabase : Database
    {
        public GenericDatabase(string connectionString, DbProviderFactory dbProviderFactory)
            : base(connectionString, dbProviderFactory)
        {
        }

        /// <summary>
        /// MariaDB's routine names have at most 64 characters (SQL Server's 128): a longer procedure name is called by
        /// its first 64 characters, the name under which the schema creates it.
        /// </summary>
        public override DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            DbCommand command = base.GetStoredProcCommand(storedProcedureName);
            if (command.CommandText.Length > 64)
            {
                command.CommandText = command.CommandText.Substring(0, 64);
            }
            return command;
        }
    }
}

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
    }
}

// Stand-in for Enterprise Library Data Access: SqlDatabase, a Database over System.Data.SqlClient
// (a real SQL Server). Parameter names get the '@' prefix that SqlClient needs. See README stubs/.
using System.Data.SqlClient;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString)
            : base(connectionString, SqlClientFactory.Instance)
        {
        }

        public override string BuildParameterName(string name)
        {
            if (string.IsNullOrEmpty(name) || name[0] == '@')
                return name;
            return "@" + name;
        }
    }
}

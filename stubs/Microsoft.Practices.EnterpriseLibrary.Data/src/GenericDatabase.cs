// Stand-in for Enterprise Library Data Access: GenericDatabase, a Database over any ADO.NET provider
// factory (here MySqlConnector for the MariaDB stand-in). See README stubs/.
//
// Procedure names, as SQL Server takes them and MariaDB does not:
//   - a leading "dbo." and trailing spaces are dropped ("dbo.X " calls X);
//   - a name longer than MariaDB's 64 characters is called as its first 55 characters, "_" and the first
//     8 hex digits (lower case) of the MD5 of the whole name (UTF-8): 64 characters. schema.sql creates
//     such a procedure under that name, e.g. CONCAT(LEFT(n, 55), '_', LEFT(MD5(n), 8)) in MariaDB.
using System;
using System.Data.Common;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class GenericDatabase : Database
    {
        private const int MaximumNameLength = 64;
        private const int KeptLength = 55;

        public GenericDatabase(string connectionString, DbProviderFactory dbProviderFactory)
            : base(connectionString, dbProviderFactory)
        {
        }

        public override DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return base.GetStoredProcCommand(ProcedureName(storedProcedureName));
        }

        /// <summary>The name under which MariaDB holds the procedure (see the top of this file).</summary>
        public static string ProcedureName(string name)
        {
            if (name == null)
                return null;

            name = name.TrimEnd(' ');
            if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase))
                name = name.Substring(4);
            if (name.Length <= MaximumNameLength)
                return name;

            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(name));
                var hex = new StringBuilder();
                for (int i = 0; i < 4; i++)
                    hex.Append(hash[i].ToString("x2"));
                return name.Substring(0, KeptLength) + "_" + hex;
            }
        }
    }
}

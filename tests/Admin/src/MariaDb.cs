/*
 * Acts as the xUnit collection fixture for the "MariaDB" collection. It is built once for that
 * collection and starts the database with scripts/db.sh only when a SELECT 1 fails. Its static
 * Execute and Scalar each open a new connection from the "MelraDex" connection string, run one
 * statement and close again. Tests in the collection share one database, and xUnit runs a
 * collection's tests one after another, so their updates to shared rows don't overlap.
 */
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using MySqlConnector;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The MariaDB stand-in of the sites' database: started with scripts/db.sh when it doesn't answer.
    /// </summary>
    public class MariaDb
    {
        public MariaDb()
        {
            if (!Answers())
            {
                // bash runs the script from the repository root. The constructor waits for it to
                // exit but does not look at its exit code.
                var start = new ProcessStartInfo("bash", "scripts/db.sh start")
                {
                    WorkingDirectory = RepositoryRoot(),
                    UseShellExecute = false
                };
                using (Process process = Process.Start(start))
                {
                    process.WaitForExit();
                }
            }
        }

        /// <summary>
        /// Parameters are bound to the command, and the number of rows affected is returned.
        /// </summary>
        public static int Execute(string sql, params MySqlParameter[] parameters)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new MySqlCommand(sql, connection))
                {
                    command.Parameters.AddRange(parameters);
                    return command.ExecuteNonQuery();
                }
            }
        }

        public static object Scalar(string sql, params MySqlParameter[] parameters)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new MySqlCommand(sql, connection))
                {
                    command.Parameters.AddRange(parameters);
                    // ExecuteScalar returns the first column of the first row; for COUNT(*) that
                    // is a long.
                    return command.ExecuteScalar();
                }
            }
        }

        private static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["MelraDex"].ConnectionString; }
        }

        private static bool Answers()
        {
            try
            {
                // Only a MySqlException counts as "not answering". Any other error, such as a
                // missing connection string, goes up to the caller.
                Scalar("SELECT 1");
                return true;
            }
            catch (MySqlException)
            {
                return false;
            }
        }

        // tests/Admin/src/ -> the repository
        private static string RepositoryRoot([CallerFilePath] string sourceFile = "")
        {
            // CallerFilePath is filled in at compile time with this source file's path, so the
            // root is found three levels above its folder whatever the working directory.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sourceFile), "..", "..", ".."));
        }
    }

    /// <summary>
    /// Every test class marked [Collection("MariaDB")] shares the single MariaDb instance that
    /// xUnit creates from this definition.
    /// </summary>
    [CollectionDefinition("MariaDB")]
    public class MariaDbCollection : ICollectionFixture<MariaDb>
    {
    }
}

/*
 * Deletes seed site 11000 with SiteDeleteTransaction and checks, with raw COUNT queries over the
 * MelraDex connection string, that no counted row of that site remains and that the count for site
 * 1 is unchanged. Count opens a new connection for each query.
 */
using System.Configuration;
using MelraDex.Core.Transactions;
using MySqlConnector;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// SiteDeleteTransaction.Execute on the demo site 11000 of the seed: the site and its rows go, other sites keep theirs.
    /// </summary>
    public class SiteDeleteTests
    {
        /// <summary>
        /// The cast requires the scalar to come back as a 64-bit integer, which a sum of COUNT(*)
        /// values is in MySQL.
        /// </summary>
        private static long Count(string sql)
        {
            using (var connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["MelraDex"].ConnectionString))
            {
                connection.Open();
                return (long)new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// Adds the row counts of many tables into one number, so a single zero shows that every
        /// listed table holds none; some tables are matched on id rather than site_id.
        /// </summary>
        private const string RowsOfSite11000 =
            "SELECT (SELECT COUNT(*) FROM site WHERE id = 11000) + (SELECT COUNT(*) FROM http_alias WHERE site_id = 11000)"
            + " + (SELECT COUNT(*) FROM site_parameter WHERE site_id = 11000) + (SELECT COUNT(*) FROM page WHERE site_id = 11000)"
            + " + (SELECT COUNT(*) FROM fixed_url WHERE site_id = 11000) + (SELECT COUNT(*) FROM module_instance WHERE id = 11000)"
            + " + (SELECT COUNT(*) FROM category WHERE site_id = 11000) + (SELECT COUNT(*) FROM category_parameter WHERE id = 11000)"
            + " + (SELECT COUNT(*) FROM vendor WHERE site_id = 11000) + (SELECT COUNT(*) FROM vendor_parameter WHERE id = 11000)"
            + " + (SELECT COUNT(*) FROM product WHERE site_id = 11000) + (SELECT COUNT(*) FROM product_to_category WHERE id = 11000)"
            + " + (SELECT COUNT(*) FROM product_to_vendor WHERE id = 11000) + (SELECT COUNT(*) FROM article WHERE site_id = 11000)"
            + " + (SELECT COUNT(*) FROM article_section WHERE id = 11000) + (SELECT COUNT(*) FROM content_metadata WHERE site_id = 11000)";

        private const string RowsOfSite1 =
            "SELECT (SELECT COUNT(*) FROM site WHERE id = 1) + (SELECT COUNT(*) FROM http_alias WHERE site_id = 1)"
            + " + (SELECT COUNT(*) FROM page WHERE site_id = 1) + (SELECT COUNT(*) FROM fixed_url WHERE site_id = 1)"
            + " + (SELECT COUNT(*) FROM product WHERE site_id = 1) + (SELECT COUNT(*) FROM module_instance WHERE site_id = 1)";

        [Fact]
        public void ExecuteDeletesTheSiteWithItsRowsAndKeepsOtherSites()
        {
            // Taken before the delete, so the comparison afterwards shows that site 1 neither lost
            // nor gained counted rows.
            long site1 = Count(RowsOfSite1);

            new SiteDeleteTransaction { SiteId = 11000 }.Execute();

            Assert.Equal(0, Count(RowsOfSite11000));
            Assert.Equal(site1, Count(RowsOfSite1));
        }
    }
}

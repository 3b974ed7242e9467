/*
 * Generates T-SQL text for guided browsing from one GuidedBrowseQueryParameter.
 * BuilderBoundrySearchOptionQuery numbers the search options that match a starting character in
 * name order, cuts them into pages of PageSize and returns each page's first and last option with
 * its comma-separated ids. BuilderFilterBoundrySearchOptionQuery returns the ids from a previous
 * list that still have products under the filter, and BuildRetrieveProductCountQuery counts
 * matching products. All builders append to one shared StringBuilder, so a second Build call on
 * the same instance returns the first script followed by the second. Id lists pass through
 * SplitIds and text through EscapeLiteral before entering the SQL.
 */
using System;
using System.Linq;
using System.Text;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class GuidedBrowseQueryBuilder
    {
        private GuidedBrowseQueryParameter _parameter;
        private StringBuilder _builder;

        public GuidedBrowseQueryBuilder(GuidedBrowseQueryParameter parameter)
        {
            _parameter = parameter;
            _builder = new StringBuilder();
        }

        /// <summary>
        /// The five steps must run in this order: the temp tables exist before they are filled, the
        /// ordered table is filled before the loop pages it, and the drop comes last.
        /// </summary>
        public string BuilderBoundrySearchOptionQuery()
        {
            CreateAlphabeticalIndexTempTables();
            PopulateAlphabeticalIndexOrderedSearchOptions();
            PopulateAlphabeticalIndexBoundarySearchOptions();
            SelectAlphabeticalIndexBoundarySearchOptions();
            DropAlphabeticalIndexTempTables();
            return _builder.ToString();
        }

        public string BuilderFilterBoundrySearchOptionQuery()
        {
            SelectPostalphabeticalBoundarySearchOptions();
            return _builder.ToString();
        }

        public string BuildRetrieveProductCountQuery()
        {
            GetProductCountQuery();
            return _builder.ToString();
        }

        /// <summary>
        /// Keeps only comma-separated tokens that parse as int and writes them back through
        /// ToString, so only digits and a sign reach the SQL. For example, "3, 7,x,,12" gives 3, 7
        /// and 12: the empty token is removed, " 7" parses with its space ignored and "x" is
        /// dropped. Null gives an empty array.
        /// </summary>
        private static string[] SplitIds(string ids)
        {
            return (ids ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(id => { int value; return int.TryParse(id, out value) ? value.ToString() : null; })
                .Where(id => id != null)
                .ToArray();
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a T-SQL string literal, so a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        private void CreateAlphabeticalIndexTempTables()
        {
            // The identity id gives each option its position in name order, which the paging loop
            // reads with BETWEEN.
            _builder.AppendLine("CREATE TABLE #ordered_search_option (id int identity(1, 1), search_option_id int, [name] varchar(500))");
            // Each row describes one page: its first and last option and the ids of all options on
            // it.
            _builder.AppendLine("CREATE TABLE #boundary_search_option (");
            _builder.AppendLine("\t id int identity(1, 1),");
            _builder.AppendLine("\t start_search_option_id int,");
            _builder.AppendLine("\t start_search_option_name varchar(500),");
            _builder.AppendLine("\t end_search_option_id int,");
            _builder.AppendLine("\t end_search_option_name varchar(500),");
            _builder.AppendLine("\t search_options varchar(MAX),");
            _builder.AppendLine(")");
        }

        private void DropAlphabeticalIndexTempTables()
        {
            _builder.AppendLine();
            _builder.AppendLine("DROP TABLE #ordered_search_option");
            _builder.AppendLine("DROP TABLE #boundary_search_option");
        }

        private void PopulateAlphabeticalIndexOrderedSearchOptions()
        {
            _builder.AppendLine();
            _builder.AppendLine("INSERT INTO #ordered_search_option (search_option_id, [name])");
            _builder.AppendLine("SELECT DISTINCT so.search_option_id, so.[name]");
            _builder.AppendLine("FROM search_option so WITH (NOLOCK)");
            _builder.AppendLine("\t INNER JOIN product_to_search_option pso WITH (NOLOCK)");
            _builder.AppendLine("\t\t ON so.search_option_id = pso.search_option_id");
            _builder.AppendLine("\t INNER JOIN product_to_category pc WITH (NOLOCK)");
            _builder.AppendLine("\t\t ON pso.product_id = pc.product_id");
            _builder.AppendLine("\t INNER JOIN product p WITH (NOLOCK)");
            _builder.AppendLine("\t\t ON pc.product_id = p.product_id");
            // Adds one join per selected option id, each with its own alias, so a product counts
            // only if it has every selected option. For example, "5,9" adds pso0 for id 5 and pso1
            // for id 9.
            if (!string.IsNullOrWhiteSpace(_parameter.SelectedSearchOptionIds))
            {
                string[] selectedSearchOptionIds = SplitIds(_parameter.SelectedSearchOptionIds);
                for (int i = 0; i < selectedSearchOptionIds.Length; i++)
                {
                    _builder.AppendLine("\t INNER JOIN product_to_search_option pso" + i + " WITH (NOLOCK)");
                    _builder.AppendLine("\t\t ON p.product_id = pso" + i + ".product_id");
                    _builder.AppendLine("\t\t\t AND pso" + i + ".search_option_id = " + selectedSearchOptionIds[i]);
                }
            }
            // An explicit id list takes precedence; the search group id is used only when that
            // list is null, empty or whitespace.
            if (!string.IsNullOrWhiteSpace(_parameter.AlphabeticalIndexSearchOptionIds))
            {
                _builder.AppendLine("WHERE so.search_option_id IN (" + string.Join(",", SplitIds(_parameter.AlphabeticalIndexSearchOptionIds)) + ")");
            }
            else
            {
                _builder.AppendLine("WHERE so.search_group_id = " + _parameter.AlphabeticalIndexSearchGroupId);
            }
            _builder.AppendLine("\t AND pc.category_id = " + _parameter.CategoryId);
            _builder.AppendLine("\t AND p.[enabled] = 1 AND p.show_in_matrix = 1");
            _builder.AppendLine("\t AND so.[enabled] = 1");
            // The "#" bucket collects names that do not begin with a letter a to z; any other
            // Character is used as a LIKE prefix.
            if (_parameter.Character == GuidedBrowseQueryParameter.NoneAlphaCharacters)
            {
                _builder.AppendLine("\t AND so.[name] NOT LIKE '[abcdefghijklmnopqrstuvwxyz]%'");
            }
            else
            {
                _builder.AppendLine("\t AND so.[name] LIKE '" + EscapeLiteral(_parameter.Character) + "%'");
            }
            // With INSERT ... SELECT and ORDER BY, SQL Server assigns the identity values in that
            // order, so id 1 is the first name alphabetically. DISTINCT keeps each option once
            // even when several products match it.
            _builder.AppendLine("ORDER BY so.[name]");
        }

        private void PopulateAlphabeticalIndexBoundarySearchOptions()
        {
            _builder.AppendLine();
            _builder.AppendLine("DECLARE @count int");
            _builder.AppendLine("SELECT @count = COUNT(*) FROM #ordered_search_option");
            _builder.AppendLine("DECLARE @start int");
            _builder.AppendLine("DECLARE @end int");
            _builder.AppendLine("DECLARE @pageSize int");
            _builder.AppendLine("DECLARE @options varchar(MAX)");
            _builder.AppendLine("SET @start = 1");
            _builder.AppendLine("SET @end = 0");
            // A PageSize of zero or less could never reach @count, so the loop does not run for it.
            _builder.AppendLine("SET @pageSize = " + _parameter.PageSize);
            // With @count 25 and @pageSize 10, the loop covers ids 1–10, 11–20 and 21–25, clamping
            // the last @end to @count, and inserts three boundary rows. With @count 0 it inserts
            // none.
            _builder.AppendLine("WHILE @end < @count AND @pageSize > 0");
            _builder.AppendLine("BEGIN");
            _builder.AppendLine("\t SET @start = @end + 1");
            _builder.AppendLine("\t SET @end = @start + @pageSize - 1");
            _builder.AppendLine("\t IF (@end > @count)");
            _builder.AppendLine("\t SET @end = @count");
            _builder.AppendLine();
            // STUFF removes the leading comma from the FOR XML PATH concatenation, giving a list
            // such as "4,8,15" of the page's ids.
            _builder.AppendLine("\t SELECT @options = STUFF(");
            _builder.AppendLine("\t (");
            _builder.AppendLine("\t\t SELECT ',' + CAST(search_option_id AS varchar(32))");
            _builder.AppendLine("\t\t FROM #ordered_search_option");
            _builder.AppendLine("\t\t WHERE id BETWEEN @start AND @end");
            _builder.AppendLine("\t\t FOR XML PATH('')");
            _builder.AppendLine("\t ), 1, 1, '');");
            _builder.AppendLine();
            // DECLARE inside the loop works because T-SQL variables are scoped to the batch, not
            // the block. The start option is read first and then paired with the row at @end in
            // one insert.
            _builder.AppendLine("\t DECLARE @startOptionId int");
            _builder.AppendLine("\t DECLARE @startOptionName varchar(500)");
            _builder.AppendLine("\t SELECT @startOptionId = search_option_id, ");
            _builder.AppendLine("\t\t @startOptionName = [name]");
            _builder.AppendLine("\t FROM #ordered_search_option");
            _builder.AppendLine("\t WHERE id = @start");
            _builder.AppendLine();
            _builder.AppendLine("\t INSERT INTO #boundary_search_option (start_search_option_id, ");
            _builder.AppendLine("\t\t start_search_option_name, end_search_option_id, end_search_option_name,");
            _builder.AppendLine("\t\t search_options)");
            _builder.AppendLine("\t SELECT @startOptionId, @startOptionName, search_option_id, [name], @options");
            _builder.AppendLine("\t FROM #ordered_search_option");
            _builder.AppendLine("\t WHERE id = @end");
            _builder.AppendLine("END");
        }

        private void SelectAlphabeticalIndexBoundarySearchOptions()
        {
            _builder.AppendLine();
            _builder.AppendLine("SELECT start_search_option_id, end_search_option_id, start_search_option_name, ");
            _builder.AppendLine("\t end_search_option_name, search_options");
            _builder.AppendLine("FROM #boundary_search_option");
            // Ordering by the start name returns the pages in alphabetical sequence.
            _builder.AppendLine("ORDER BY start_search_option_name");
        }

        /// <summary>
        /// Returns one row with one column, search_options. It lists each id from
        /// PreviousAllSearchOptionIds that still has an enabled, matrix-shown product in the
        /// category carrying every id in FilterSearchOptionIds. GROUP BY puts each id in the list
        /// once, ordered by option name. When nothing matches, the subquery yields NULL, so the
        /// column is NULL.
        /// </summary>
        private void SelectPostalphabeticalBoundarySearchOptions()
        {
            _builder.AppendLine("SELECT STUFF(");
            _builder.AppendLine("(");
            _builder.AppendLine("\t SELECT ',' + CAST(pso.search_option_id AS varchar(32))");
            // The whole previous list goes into the global_Split call as one escaped string
            // literal, and its [value] column is joined to product_to_search_option.
            _builder.AppendLine("\t FROM global_Split('" + EscapeLiteral(_parameter.PreviousAllSearchOptionIds) + "', ',') AS soid");
            _builder.AppendLine("\t\t INNER JOIN product_to_search_option pso");
            _builder.AppendLine("\t\t\t ON soid.[value] = pso.search_option_id");
            _builder.AppendLine("\t\t INNER JOIN product p");
            _builder.AppendLine("\t\t\t ON pso.product_id = p.product_id");
            _builder.AppendLine("\t\t INNER JOIN product_to_category pc");
            _builder.AppendLine("\t\t\t ON p.product_id = pc.product_id");

            // Uses the same one-join-per-id scheme as
            // PopulateAlphabeticalIndexOrderedSearchOptions; a null or empty FilterSearchOptionIds
            // adds no joins.
            string[] selectedSearchOptionIds = SplitIds(_parameter.FilterSearchOptionIds);
            for (int i = 0; i < selectedSearchOptionIds.Length; i++)
            {
                _builder.AppendLine("\t INNER JOIN product_to_search_option pso" + i);
                _builder.AppendLine("\t\t ON p.product_id = pso" + i + ".product_id");
                _builder.AppendLine("\t\t\t AND pso" + i + ".search_option_id = " + selectedSearchOptionIds[i]);
            }

            _builder.AppendLine("\t INNER JOIN search_option so");
            _builder.AppendLine("\t\t ON pso.search_option_id = so.search_option_id");
            _builder.AppendLine("\t WHERE p.[enabled] = 1 AND pc.[enabled] = 1 AND p.show_in_matrix = 1");
            _builder.AppendLine("\t\t AND pc.category_id = " + _parameter.CategoryId);
            _builder.AppendLine("\t GROUP BY pso.search_option_id, so.[name]");
            _builder.AppendLine("\t ORDER BY so.[name]");
            _builder.AppendLine("\t FOR XML PATH('')");
            _builder.AppendLine("), 1, 1, '') search_options;");
        }

        private void GetProductCountQuery()
        {
            // DISTINCT counts each product once, however many rows the joins produce for it. With
            // no selected ids, this counts every enabled, matrix-shown product in the category.
            _builder.AppendLine("SELECT COUNT(DISTINCT p.product_id) AS product_count");
            _builder.AppendLine("FROM product p WITH (NOLOCK)");
            _builder.AppendLine("\t INNER JOIN product_to_category pc WITH (NOLOCK)");
            _builder.AppendLine("\t\t ON p.product_id = pc.product_id");
            string[] selectedSearchOptionIds = SplitIds(_parameter.SelectedSearchOptionIds);
            for (int i = 0; i < selectedSearchOptionIds.Length; i++)
            {
                _builder.AppendLine("\t INNER JOIN product_to_search_option pso" + i + " WITH (NOLOCK)");
                _builder.AppendLine("\t\t ON p.product_id = pso" + i + ".product_id");
                _builder.AppendLine("\t\t\t AND pso" + i + ".search_option_id = " + selectedSearchOptionIds[i]);
            }
            _builder.AppendLine("\t WHERE p.[enabled] = 1 AND pc.[enabled] = 1 AND p.show_in_matrix = 1");
            _builder.AppendLine("\t\t AND pc.category_id = " + _parameter.CategoryId);
        }
    }
}

/*
 * Builds the SQL text for one page of the job queue list. A CTE numbers the filtered rows with
 * ROW_NUMBER under the requested sort. A second SELECT returns the rows whose number falls between
 * StartIndex and EndIndex. A final statement stores the unpaged match count in @totalCount.
 * BuildQuery starts a new StringBuilder on each call, so one builder can produce the query
 * repeatedly. The caller must supply @param1, @param2 and @totalCount as command parameters.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class RapidJobQueueListQueryBuilder
    {
        private const string DefaultSortExpression = "rjq.[job_queue_id]";
        /// <summary>
        /// Allows only letters, digits, underscore, dot and square brackets. A reference like
        /// rjq.[queue_time] passes, but anything with spaces, commas or quotes falls back to the
        /// default column.
        /// </summary>
        private static readonly Regex SortExpressionPattern = new Regex(@"^[A-Za-z0-9_\.\[\]]+$");

        private RapidJobQueueQueryParameter _parameter;
        private StringBuilder _queryBuilder;

        public RapidJobQueueListQueryBuilder(RapidJobQueueQueryParameter parameter)
        {
            _parameter = parameter;
        }

        public string BuildQuery()
        {
            _queryBuilder = new StringBuilder();

            BuildCTE();

            QueryCTE();

            BuildTotalCount();

            return _queryBuilder.ToString();
        }

        private void BuildCTE()
        {
            _queryBuilder.AppendLine("WITH jobQueue AS (");
            BuildCTESelect();
            BuildFrom();
            BuildWhere();
            _queryBuilder.AppendLine(")");
        }

        /// <summary>
        /// The sort column and direction go into the ROW_NUMBER ordering, so they decide which rows
        /// land on each page. Example: rjq.[priority] ASC with StartIndex 1 and EndIndex 10 returns
        /// the ten lowest priorities.
        /// </summary>
        private void BuildCTESelect()
        {
            _queryBuilder.AppendLine(string.Format(@"SELECT ROW_NUMBER() OVER (ORDER BY {0} {1}) AS row,rjq.[job_queue_id] AS id,
					rjq.[vendor_id],rjq.[queue_time],rjq.[start_time],rjq.[job_id],rjq.[action],rjq.[priority],rjq.[completed],
					rjq.[stop_time],rjq.[has_errors],rjq.[error_description] ", GetSafeSortExpression(), GetSafeSortOrder()));
        }

        private string GetSafeSortExpression()
        {
            string sortExpression = _parameter.SortExpression;
            if (!string.IsNullOrEmpty(sortExpression) && SortExpressionPattern.IsMatch(sortExpression))
            {
                return sortExpression;
            }

            return DefaultSortExpression;
        }

        /// <summary>
        /// Accepts ASC or DESC in any letter case and returns it in upper case. Anything else,
        /// including null, yields an empty string, which leaves SQL Server's default ascending
        /// order.
        /// </summary>
        private string GetSafeSortOrder()
        {
            string sortOrder = _parameter.SortOrder;
            if (string.Equals(sortOrder, "ASC", StringComparison.OrdinalIgnoreCase))
            {
                return "ASC";
            }

            if (string.Equals(sortOrder, "DESC", StringComparison.OrdinalIgnoreCase))
            {
                return "DESC";
            }

            return string.Empty;
        }

        private void BuildFrom()
        {
            _queryBuilder.AppendLine("FROM RapidJobQueue rjq ");
        }

        private void BuildWhere()
        {
            _queryBuilder.AppendLine("WHERE (@param1 = '0' OR rjq.[vendor_id] = @param1) AND (@param2 IS NULL OR @param2 = rjq.[action]) ");
        }

        private void QueryCTE()
        {
            _queryBuilder.AppendLine(@"SELECT [id],[vendor_id],[queue_time],[start_time],[job_id],[action],[priority],[completed],
					[stop_time],[has_errors],[error_description] ");
            _queryBuilder.AppendLine("FROM jobQueue ");
            // Row numbers start at 1 and BETWEEN includes both ends, so StartIndex 11 with
            // EndIndex 20 returns the second page of ten.
            _queryBuilder.AppendLine(string.Format("WHERE row BETWEEN {0} AND {1} ORDER BY row ", _parameter.StartIndex, _parameter.EndIndex));
        }

        /// <summary>
        /// Counts with the same FROM and WHERE but no paging, which gives the full match count.
        /// </summary>
        private void BuildTotalCount()
        {
            _queryBuilder.AppendLine("SELECT @totalCount = COUNT(*) ");
            BuildFrom();
            BuildWhere();
        }
    }

    public class RapidJobQueueQueryParameter
    {
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public int VendorId { get; set; }
        public string Action { get; set; }
        public string SortExpression { get; set; }
        public string SortOrder { get; set; }

        /// <summary>
        /// The defaults sort by highest queue id first, the same column the builder falls back to.
        /// </summary>
        public RapidJobQueueQueryParameter()
        {
            SortExpression = "rjq.[job_queue_id]";
            SortOrder = "DESC";
        }
    }
}

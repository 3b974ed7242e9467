/*
 * Assembles one SQL Server batch, as text, that filters a site's campaigns, numbers them in the
 * requested sort order, returns one page of campaign columns and counts all matches.
 * GenerateGetCampaignsQuery calls the five Build methods in a fixed order because each statement
 * reads the temp table made before it. #filtered_campaigns holds the matching ids and
 * #ordered_campaigns adds a row number. The page and the @totalCount assignment read from
 * #ordered_campaigns, and both tables are dropped last. All state is the parameter object given to
 * the constructor and the StringBuilder that every Build method appends to.
 */
using System;
using System.Linq;
using System.Text;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class CampaignListQueryBuilder
    {
        /// <summary>
        /// Collects the batch text and is never cleared. Calling GenerateGetCampaignsQuery or any
        /// Build method a second time on the same instance appends a duplicate batch.
        /// </summary>
        private StringBuilder _queryBuilder;
        private CampaignListQueryParameter _parameter;

        public CampaignListQueryBuilder( CampaignListQueryParameter parameter)
        {
            _queryBuilder = new StringBuilder();
            _parameter = parameter;
        }

        public string GenerateGetCampaignsQuery()
        {
            BuildFilterCampaignsQuery();
            BuildOrderCampaignsQuery();
            BuildSelectCampaignsQuery();            
            BuildTotalCampaignsQuery();
            BuildDropTempTablesQuery();

            return _queryBuilder.ToString();
        }

        public void BuildFilterCampaignsQuery()
        {
            // DISTINCT is needed because the optional joins to campaign_content_data and
            // content_to_content can yield several rows for one campaign. Without it, the page and
            // the count would repeat that campaign.
            _queryBuilder.AppendLine("SELECT DISTINCT c.campaign_id INTO #filtered_campaigns FROM campaign c");

            // Join with the campaign type if the CampaignType parameter is provided
            if (_parameter.CampaignType.HasValue)
            {
                _queryBuilder.AppendLine("INNER JOIN campaign_type ct ON c.campaign_type_id = ct.campaign_type_id");
            }

            //If there is associated article id, inner join with the campaign content data
            if (_parameter.AssociatedArticle.HasValue)
            {
                _queryBuilder.AppendLine("INNER JOIN campaign_content_data ccd ON c.campaign_id = ccd.campaign_id");
                _queryBuilder.AppendLine("INNER JOIN campaign_type_content_group ctcg ON ccd.campaign_type_content_group_id = ctcg.campaign_type_content_group_id");
            }

            // The content type numbers in this join are fixed. The vendor id itself is applied
            // later in the WHERE clause under the same VendorId > 0 test, so the two blocks must
            // change together.
            if (_parameter.VendorId > 0)
            {
                _queryBuilder.AppendLine("INNER JOIN content_to_content ctc ON c.campaign_id = ctc.content_id" +
                                         " AND ctc.content_type_id = " + 18 + " AND ctc.associated_content_type_id = " + 6);
            }
            _queryBuilder.AppendLine("WHERE");

            // The site condition always comes first, so every later condition can begin with AND.
            // SiteId is an int and is formatted unquoted.
            _queryBuilder.AppendLine("c.site_id = " + _parameter.SiteId.ToString());

            // If a campaign Id is provided for filtering
            if (_parameter.CampaignId > 0)
            {
                _queryBuilder.AppendLine("AND c.campaign_id = " + _parameter.CampaignId.ToString());
            }
            
            //If a campaign name is provided for filtering
            if (!string.IsNullOrEmpty(_parameter.CampaignName))
            {
                // Matches the text anywhere in the name. Quotes are doubled by EscapeSqlLiteral,
                // so Spring's Sale becomes Spring''s Sale inside the literal.
                _queryBuilder.AppendLine("AND c.name LIKE '%" + EscapeSqlLiteral(_parameter.CampaignName) + "%'");
            }

            //If a campaign type is provided for filtering
            if (_parameter.CampaignType.HasValue)
            {
                _queryBuilder.AppendLine("AND c.campaign_type_id = " + _parameter.CampaignType.Value.ToString());
            }

            //If a private flag is provided in filter
            if (_parameter.Private.HasValue)
            {                
                var privateFlag = _parameter.Private.Value ? "1" : "0";
                _queryBuilder.AppendLine("AND c.private = " + privateFlag);
            }

            //If an associated article ID is provided in the filter
            if (_parameter.AssociatedArticle.HasValue)
            {
                _queryBuilder.AppendLine("AND ctcg.content_type_id = 4 AND ccd.content_id = " + _parameter.AssociatedArticle.Value.ToString());
            }

            //If campaign status is provided in the filter
            if (!string.IsNullOrEmpty(_parameter.CampaignStatus))
            {
                // CampaignStatus is passed whole to global_Split with a comma delimiter. A value
                // of "1,3" keeps campaigns whose status equals either piece.
                _queryBuilder.AppendLine("AND c.status IN (SELECT [value] FROM global_Split('" + EscapeSqlLiteral(_parameter.CampaignStatus) + "', ','))");
            }

            //If campaign year is provided in the filter
            if (_parameter.CampaignYear.HasValue)
            {
                // The year is taken from the rescheduled date, not the scheduled one.
                _queryBuilder.AppendLine("AND YEAR(c.campaign_rescheduled_date) = " + _parameter.CampaignYear.ToString());
            }
            
            if (!string.IsNullOrEmpty(_parameter.ScheduledDate))
            {
                // The string is compared as a date against both the scheduled and the rescheduled
                // date, so a campaign matches if either falls on that day. It must be in a form
                // SQL Server can convert to DATE.
                _queryBuilder.AppendLine("AND (CONVERT(DATE, c.campaign_scheduled_date) = '" + EscapeSqlLiteral(_parameter.ScheduledDate) + "'" +
                                          " OR CONVERT(DATE, c.campaign_rescheduled_date) = '" +  EscapeSqlLiteral(_parameter.ScheduledDate) + "')");
            }

            if (_parameter.VendorId > 0)
            {
                _queryBuilder.AppendLine("AND ctc.associated_content_id = " + _parameter.VendorId);
            }

            // Deleted campaigns are excluded whatever other filters are set.
            _queryBuilder.AppendLine("AND c.deleted = 0");
        }

        /// <summary>
        /// Numbers every filtered campaign with ROW_NUMBER in the chosen order and stores the
        /// result in #ordered_campaigns, which both the page and the total count read later.
        /// </summary>
        public void BuildOrderCampaignsQuery()
        {
            // A null or unrecognised SortBy matches no case and keeps the campaign id as the sort
            // column.
            var columnToSortBy = "c.campaign_id";

            switch(_parameter.SortBy)
            {
                case "created":
                    columnToSortBy = "c.created";
                    break;
                case "modified":
                    columnToSortBy = "c.modified";
                    break;
                case "name":
                    columnToSortBy = "c.name";
                    break;
                case "status":
                    columnToSortBy = "c.status";
                    break;
                case "schedule":
                    columnToSortBy = "c.campaign_rescheduled_date";
                    break;
                case "campaignType":
                    columnToSortBy = "ct.name";
                    break;
            }

            // Only DESC, after trimming and in any letter case, gives a descending order. Null,
            // empty or any other text gives ASC, so " desc " yields DESC and "down" yields ASC.
            var sortOrder = string.Equals((_parameter.SortOrder ?? string.Empty).Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";

            _queryBuilder.AppendLine("SELECT ROW_NUMBER() OVER (ORDER BY " + columnToSortBy + " " + sortOrder + ") AS row, fc.campaign_id");
            _queryBuilder.AppendLine("INTO #ordered_campaigns");
            _queryBuilder.AppendLine("FROM #filtered_campaigns fc");
            _queryBuilder.AppendLine("INNER JOIN campaign c ON c.campaign_id = fc.campaign_id");

            // The ct alias from the filter step belongs to a separate statement, so sorting by
            // campaign type needs its own join here. Without it, ORDER BY ct.name would not
            // resolve.
            if (_parameter.SortBy == "campaignType")
            {
                // Join the campaign type table as needed for sorting
                _queryBuilder.AppendLine("INNER JOIN campaign_type ct ON c.campaign_type_id = ct.campaign_type_id");
            }
        }

        /// <summary>
        /// Returns the rows of one page with the listed campaign columns, with campaign_id renamed
        /// to id.
        /// </summary>
        public void BuildSelectCampaignsQuery()
        {
            var columnsToRetrieve = new[] { "c.campaign_id as id",
                                        "c.site_id",
                                        "c.campaign_type_id",
                                        "c.name",
                                        "c.from_name",
                                        "c.from_email",
                                        "c.subject",
                                        "c.preheader_text",
                                        "c.private",
                                        "c.html_template_id",
                                        "c.text_template_id",
                                        "c.status",
                                        "c.enabled",
                                        "c.created",
                                        "c.modified",
                                        "c.notified_status",
                                        "c.sent_email_reminder",
                                        "c.provider_campaign_id",
                                        "c.campaign_scheduled_date",
                                        "c.campaign_deployed_date",
                                        "c.special_comments",
                                        "c.campaign_rescheduled_date",
                                        "c.recipients_capped",
                                        "c.locked",
                                        "c.locked_timestamp",
                                        "c.error_state"};

            _queryBuilder.AppendLine("SELECT " + string.Join(",", columnsToRetrieve));
            _queryBuilder.AppendLine("FROM #ordered_campaigns oc");
            _queryBuilder.AppendLine("INNER JOIN campaign c ON c.campaign_id = oc.campaign_id");
            // BETWEEN is inclusive. With PageIndex 2 and PageSize 25, StartIndex is 26 and
            // EndIndex is 50, giving 25 rows. A PageIndex of 0 gives -24 to 0, and a PageSize of 0
            // gives 1 to 0; both return no rows.
            _queryBuilder.AppendLine("WHERE row BETWEEN " + _parameter.StartIndex.ToString() + " AND " + _parameter.EndIndex.ToString());
            // Ordering by the stored row number returns the page in the sort order chosen earlier,
            // since the join alone does not fix row order.
            _queryBuilder.AppendLine("ORDER BY oc.row");

        }

        public void BuildTotalCampaignsQuery()
        {
            // Counts the whole ordered set, not just the page, so the caller gets the total number
            // of matches for paging.
            _queryBuilder.AppendLine("SELECT @totalCount = COUNT(*) FROM #ordered_campaigns");
        }

        public void BuildDropTempTablesQuery()
        {
            // Dropping both temp tables lets the same session run the batch again, since SELECT
            // INTO fails when the target table already exists.
            _queryBuilder.AppendLine("DROP TABLE #filtered_campaigns");
            _queryBuilder.AppendLine("DROP TABLE #ordered_campaigns");
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value stays inside its quoted literal. Null is
            // returned unchanged, although every caller rejects null and empty values first.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}

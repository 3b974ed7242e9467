/*
 * Builds one SQL batch for a page of campaign statistics: a paged select, then a count of all
 * matching rows. BuildQuery calls BuildPagedSelect before BuildCount, and both append to the
 * shared _queryBuilder, so that order fixes the order of the two statements in the output. The
 * inner select numbers rows with ROW_NUMBER in the order chosen by SortBy, and the outer select
 * keeps only the rows in the requested range. Both statements reuse the same joins and filters, so
 * the page and the count cover the same rows.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class CampaignStatisticsQueryBuilder
	{
		/// <summary>
		/// Holds the whole batch and is never cleared, so calling BuildQuery twice on one instance
		/// appends a second copy of both statements.
		/// </summary>
		private StringBuilder _queryBuilder;
		private CampaignStatisticsQueryParameter _parameter;

		public CampaignStatisticsQueryBuilder(CampaignStatisticsQueryParameter parameter)
		{
			this._queryBuilder = new StringBuilder();
			this._parameter = parameter;
		}

		public string BuildQuery()
		{
			this.BuildPagedSelect();
			this.BuildCount();
			return _queryBuilder.ToString();
		}

		private void BuildPagedSelect()
		{
			this._queryBuilder.AppendLine("SELECT campaign_id AS id, site_id, campaign_id, hard_bounces, soft_bounces,\r\nunsubscribes, forwards, forwards_opens, opens, clicks, unique_clicks, emails_sent, enabled, created, modified  ");
			this._queryBuilder.AppendLine("From ( ");
			this.BuildSelect();
			this._queryBuilder.AppendLine(" ) paged_campaign_statistics ");
			// Example: StartIndex 11 and EndIndex 20 give "WHERE row BETWEEN 11 AND 20", which
			// keeps rows 11 through 20, ten rows, because BETWEEN includes both ends.
			this.BuildPagedWhere();
			this.BuildPagedOrder();
		}

		private void BuildPagedOrder()
		{
			// With no SortBy the outer select has no ORDER BY, even though the inner row numbers
			// still follow the default c.[name] order.
			if (!string.IsNullOrEmpty(this._parameter.SortBy))
			{
				this._queryBuilder.AppendLine("ORDER BY row");
			}
		}

		private void BuildPagedWhere()
		{
			this._queryBuilder.AppendLine("WHERE row BETWEEN " + this._parameter.StartIndex.ToString(CultureInfo.InvariantCulture) + " AND " + this._parameter.EndIndex.ToString(CultureInfo.InvariantCulture));
		}

		private void BuildSelect()
		{
			this.BuildColumnSelect();
			this.BuildCampaignStatisticFromStatement();
			this.BuildWhere();
		}

		private void BuildWhere()
		{
			this._queryBuilder.Append(" WHERE c.site_id =" + this._parameter.SiteId.ToString(CultureInfo.InvariantCulture));
			if (this._parameter.CampaignId.HasValue)
			{
				this._queryBuilder.Append(" AND c.campaign_id =" + this._parameter.CampaignId.ToString());
			}

			if (this._parameter.CampaignTypeId.HasValue)
			{
				this._queryBuilder.Append(" AND c.campaign_type_id =" + this._parameter.CampaignTypeId.ToString());
			}

			if (this._parameter.VendorId.HasValue)
			{
				this._queryBuilder.Append(" AND cc.associated_content_id =" + this._parameter.VendorId.ToString());
			}

			if (!string.IsNullOrEmpty(this._parameter.CampaignName))
			{
				// The name text is never written into the SQL; it is bound through @param1 and
				// matched anywhere in the name by the surrounding % wildcards.
				this._queryBuilder.AppendLine(" AND c.[name] LIKE '%' + @param1 + '%'");
			}

			this._queryBuilder.Append("AND cs.emails_sent > 0 ");
		}

		private void BuildCampaignStatisticFromStatement()
		{
			this._queryBuilder.Append("FROM campaign c ");
			this._queryBuilder.Append("INNER JOIN campaign_statistic cs ");
			this._queryBuilder.Append("ON cs.campaign_id = c.campaign_id ");
			this._queryBuilder.Append("INNER JOIN campaign_type ct ");
			this._queryBuilder.Append("ON c.campaign_type_id = ct.campaign_type_id ");
			this._queryBuilder.Append("LEFT JOIN content_to_content cc ");
			this._queryBuilder.Append("ON c.campaign_id = cc.content_id AND cc.content_type_id =" + 18.ToString(CultureInfo.InvariantCulture));
			this._queryBuilder.Append(" AND cc.associated_content_type_id =" + 6.ToString(CultureInfo.InvariantCulture));
		}

		private void BuildColumnSelect()
		{
			this._queryBuilder.Append("SELECT ");
			this._queryBuilder.Append("ROW_NUMBER() OVER (ORDER BY ");
			// SortBy is matched case-insensitively, null counts as empty, and any unknown value
			// falls back to the campaign name. Example: SortBy "Opens" with SortOrder "DESC" gives
			// "ROW_NUMBER() OVER (ORDER BY cs.opens*100/cs.emails_sent DESC ) AS row".
			switch ((this._parameter.SortBy ?? string.Empty).ToLower(CultureInfo.InvariantCulture))
			{
				case "id":
					this._queryBuilder.Append("c.campaign_id ");
					break;

				case "name":
					this._queryBuilder.Append("c.[name] ");
					break;

				case "type":
					this._queryBuilder.Append("ct.[name] ");
					break;

				case "deploy":
					this._queryBuilder.Append("c.campaign_rescheduled_date ");
					break;

				case "total":
					this._queryBuilder.Append("cs.emails_sent ");
					break;

				case "bounces":
					this._queryBuilder.Append("(cs.soft_bounces+cs.hard_bounces)*100/cs.emails_sent ");
					break;

				case "opens":
					this._queryBuilder.Append("cs.opens*100/cs.emails_sent ");
					break;

				case "clicks":
					this._queryBuilder.Append("CASE WHEN cs.opens > 0 THEN cs.clicks*100/cs.opens ELSE 0 END ");
					break;

				case "unsubscribes":
					this._queryBuilder.Append("CASE WHEN cs.opens > 0 THEN cs.unsubscribes*100/cs.opens ELSE 0 END ");
					break;

				default:
					this._queryBuilder.Append("c.[name] ");
					break;
			}
			if (!string.IsNullOrEmpty(this._parameter.SortOrder) && this._parameter.SortOrder.ToLower(CultureInfo.InvariantCulture) == "desc")
			{
				this._queryBuilder.Append("DESC ");
			}
			else
			{
				this._queryBuilder.Append("ASC ");
			}

			this._queryBuilder.Append(") AS row, ");
			this._queryBuilder.AppendLine("c.campaign_id AS campaign_id, c.site_id AS site_id, c.campaign_type_id AS campaign_type_id,\r\n\t\t\thard_bounces, soft_bounces, unsubscribes, forwards, forwards_opens, \r\n\t\t\topens, clicks, unique_clicks, emails_sent, c.[enabled] AS enabled, c.created AS created, c.modified AS modified ");
		}

		private void BuildCount()
		{
			this._queryBuilder.AppendLine();
			// Reuses the inner select's FROM and WHERE but skips paging, so @totalCount counts
			// every matching row, not only those between StartIndex and EndIndex.
			this._queryBuilder.AppendLine("SELECT @totalCount = COUNT(*)");
			this.BuildCampaignStatisticFromStatement();
			this.BuildWhere();
		}
	}
}

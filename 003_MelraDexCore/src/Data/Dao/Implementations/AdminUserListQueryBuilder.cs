/*
 * Assembles one T-SQL batch for an admin user list. The first statement numbers the matching users
 * with ROW_NUMBER in a subquery and keeps only a row range; the second stores the unpaged match
 * count in @totalCount. All Build methods append to one shared StringBuilder, so BuildQuery must
 * run once per instance, and a second call appends a second copy. The caller must bind @param1 and
 * @param2 as first and last name prefixes, where NULL disables that filter, and must declare
 * @totalCount.
 */
using System.Globalization;
using System.Text;

namespace MelraDex.Core.Data.Dao.Implementations
{
  public class AdminUserListQueryBuilder
  {
    private StringBuilder _queryBuilder;
    private AdminUserListQueryParameter _parameter;

    public AdminUserListQueryBuilder(AdminUserListQueryParameter parameter)
    {
      _queryBuilder = new StringBuilder();
      _parameter = parameter;
    }

    public string BuildQuery()
    {
      BuildPagedSelect();
      BuildCount();

      return _queryBuilder.ToString();
    }

    public void BuildPagedSelect()
    {
      _queryBuilder.AppendLine("SELECT id, aspnet_user_id, first_name, last_name, salutation_id, \r\n\t\t\t\temail_html, is_supper_user, user_status_type_id, country_id, enabled, modified, created, two_factor_enabled");
      _queryBuilder.AppendLine("FROM (");
      BuildSelect();
      _queryBuilder.AppendLine(" ) paged_user");
      BuildPagedWhere();
      BuildPagedOrder();
    }

    public void BuildSelect()
    {
      BuildColumnSelect();
      // Without a site, super users are excluded; with a site, users are limited to those holding
      // a role on that site or a role with no site, and super users are not filtered out.
      if (!_parameter.SiteId.HasValue)
      {
        BuildWithoutSiteId();
        BuildWhereWithoutSiteId();
      }
      else
      {
        BuildWithSiteId();
        BuildWhereWithSiteId();
      }
    }

    public void BuildColumnSelect()
    {
      _queryBuilder.Append("SELECT [user].[user_id] AS id, ");
      _queryBuilder.Append("ROW_NUMBER() OVER (ORDER BY ");

      // SortColumn must not be null here; matching ignores case, so "FirstName" sorts by
      // first_name, and any unknown name falls back to user_id.
      switch (_parameter.SortColumn.ToLower(CultureInfo.InvariantCulture))
      {
        case "id":
          _queryBuilder.Append(" [user].[user_id] ");
          break;
        case "firstname":
          _queryBuilder.Append(" [user].[first_name] ");
          break;
        case "lastname":
          _queryBuilder.Append(" [user].[last_name] ");
          break;
        default:
          _queryBuilder.Append(" [user].[user_id] ");
          break;
      }

      // Only "desc" in any case yields DESC; null, empty or any other text sorts ascending.
      if (!string.IsNullOrEmpty(_parameter.SortOrder) && _parameter.SortOrder.ToLower(CultureInfo.InvariantCulture) == "desc")
        _queryBuilder.Append("DESC ");
      else
        _queryBuilder.Append("ASC ");

      _queryBuilder.Append(") AS [row_index], ");
      _queryBuilder.AppendLine("[user].[aspnet_user_id]\r\n\t\t\t\t\t, [user].[first_name], [user].[last_name], [user].[salutation_id], [user].[email_html]\r\n\t\t\t\t\t, [user].[is_supper_user], [user].[user_status_type_id], [user].[country_id], [user].enabled\r\n\t\t\t\t\t, [user].[modified], [user].[created], [user].[two_factor_enabled]");
    }

    public void BuildWithoutSiteId()
    {
      _queryBuilder.AppendLine("FROM [user]");
    }

    public void BuildWithSiteId()
    {
      _queryBuilder.AppendLine("FROM [user]");
      _queryBuilder.AppendLine("INNER JOIN (SELECT DISTINCT [user_to_role].[user_id] FROM [user_to_role] WHERE [user_to_role].[site_id] IS NULL OR [user_to_role].[site_id] =" + _parameter.SiteId.ToString() + ") utr");
      _queryBuilder.AppendLine("ON [user].[user_id] = utr.[user_id]");
    }

    public void BuildWhereWithoutSiteId()
    {
      _queryBuilder.AppendLine("WHERE [user].is_supper_user = '0' AND (@param1 IS NULL OR [user].[first_name] LIKE (@param1 + '%')) AND (@param2 IS NULL OR [user].[last_name] LIKE (@param2 + '%'))");
    }

    public void BuildWhereWithSiteId()
    {
      _queryBuilder.AppendLine("WHERE (@param1 IS NULL OR [user].[first_name] LIKE (@param1 + '%')) AND (@param2 IS NULL OR [user].[last_name] LIKE (@param2 + '%'))");
    }

    public void BuildPagedWhere()
    {
      // BETWEEN is inclusive and ROW_NUMBER starts at 1, so StartIndex 11 and EndIndex 20 return
      // the eleventh to twentieth rows, while the default 0 and 0 return nothing.
      _queryBuilder.AppendLine("WHERE row_index BETWEEN " + _parameter.StartIndex.ToString(CultureInfo.InvariantCulture) + " AND " + _parameter.EndIndex.ToString(CultureInfo.InvariantCulture));
    }

    public void BuildPagedOrder()
    {
      if (!string.IsNullOrEmpty(_parameter.SortColumn))
        _queryBuilder.AppendLine("ORDER BY row_index");
    }

    public void BuildCount()
    {
      _queryBuilder.AppendLine();
      _queryBuilder.AppendLine("SELECT @totalCount = COUNT(*)");
      // Repeats the same FROM and WHERE as the inner select so the count matches the filtered set,
      // ignoring the page range.
      if (!_parameter.SiteId.HasValue)
      {
        BuildWithoutSiteId();
        BuildWhereWithoutSiteId();
      }
      else
      {
        BuildWithSiteId();
        BuildWhereWithSiteId();
      }
    }
  }
}

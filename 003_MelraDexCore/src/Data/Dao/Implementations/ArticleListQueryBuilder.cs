/*
 * Builds SQL Server batch text for article lists and returns it as a string for the caller to run.
 * Each list query first calls GetCategoryHierarchy and GetSearchOptionTempTable to create optional
 * temp tables. It then calls GetArticleListQueryWithoutPaging, which runs the Initialize and
 * SortBy methods to fill the private string fields with joins, select columns and WHERE fragments,
 * and unions those pieces into #articleIds and @sortedArticleIds. GetQuery pages that set into
 * article rows, while GetArticleToContentsQuery and GetArticleCustomPropertyQuery read linked
 * content or property values for the same set. GetAdminArticleListQuery builds a separate paged
 * script from plain arguments. The fragments live in instance fields, so each Initialize method
 * must run before the SQL that reads its field is put together, and some are re-run with another
 * table alias between union branches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using MelraDex.Core.Web.UI.Articles;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Handles the querying for article lists
    /// </summary>
    public class ArticleListQueryBuilder
    {
        #region Private Members
        /// <summary>
        /// Separator that GetDelimitedString places between ids, giving IN lists such as 1,2,3 with
        /// no spaces.
        /// </summary>
        private const string Delimiter = ",";
        /// <summary>
        /// Marks an admin filter that was not supplied. It is written into the SQL as the literal
        /// null, and each Get...ParameterClause helper compares its argument with it and emits
        /// nothing when they are equal.
        /// </summary>
        private const string NullState = "null";
        /// <summary>
        /// TrueState and FalseState are the bit literals written into the admin query for the true
        /// and false values of isArticleTemplate, enabled and publishedOnly.
        /// </summary>
        private const string TrueState = "1";
        private const string FalseState = "0";

        /// <summary>
        /// Sort keys chosen by InitializeSorting: either one numeric ArticleSort value or the
        /// custom property ids parsed from SortBy. Only the first entry decides which sort method
        /// runs and which data type applies.
        /// </summary>
        private List<int> _sortbyIds = new List<int>();

        /// <summary>
        /// Fragment fields follow a naming scheme. Names without a suffix hold SQL for the general
        /// branch, whose article alias is a. Names containing ManualArticle(s) hold the
        /// manual-article branch on alias a2, and names containing AuthorArticle hold the author
        /// branch on alias a3. The Initialize and SortBy methods assign these fields and
        /// GetArticleListQueryWithoutPaging concatenates them, so an empty string simply drops that
        /// clause.
        /// </summary>
        private string _sortByJoin = string.Empty;
        private string _sortByJoinManulaArticles = string.Empty;
        private string _sortBySelect = string.Empty;
        /// <summary>
        /// Start of the column list of the outer SELECT INTO #articleIds. The trailing comma lets
        /// _secondSortColumn, _groupBySelect and article_id follow directly.
        /// </summary>
        private string _sortByColumn = "sortBy,";
        /// <summary>
        /// Tie-break that InitializeContentRelevancy appends after MIN(sortBy) in its ORDER BY.
        /// Only SortBySearchOption fills it, with date_published descending.
        /// </summary>
        private string _secondSortColumnAndOrder = string.Empty;

        /// <summary>
        /// Extra column carried through every select layer of the union. Only search-option sorting
        /// sets it, to date_published.
        /// </summary>
        private string _secondSortColumn = string.Empty;
        /// <summary>
        /// Added to the GROUP BY of the final non-random insert so that the second sort column may
        /// appear in that insert's ORDER BY.
        /// </summary>
        private string _secondSortColumnForGrouping = string.Empty;
        private string _sortBySelectManualArticles = string.Empty;
        /// <summary>
        /// .NET type name of the sort value, for example System.Int32. It is written as a string
        /// literal into each row's sortType column, and GetDataType turns it into the SQL type that
        /// the CASE casts sortbyvalue to.
        /// </summary>
        private string _sortType = string.Empty;
        private string _sortByCase = string.Empty;
        private string _sortByOrder = string.Empty;
        private string _groupByOrder = string.Empty;
        private string _maxArticle = string.Empty;
        private string _groupBySelect = string.Empty;
        private string _groupByJoin = string.Empty;
        private string _groupByCase = string.Empty;
        private string _groupByUnionSelect = string.Empty;
        private string _articleSearchOptionJoin = string.Empty;
        private string _filterByJoin = string.Empty;

        private string _whereManualArticle = string.Empty;
        private string _groupByUnionSelectManualArticle = string.Empty;
        /// <summary>
        /// Custom properties loaded for GroupBy. Only the first entry's data type is read, to set
        /// _groupByType.
        /// </summary>
        private CustomPropertyCollection _groupByCustomProperties = null;
        private string _groupByType = typeof(string).ToString();
        private string _contentToContentJoin = string.Empty;
        /// <summary>
        /// Join and condition for the category/vendor filter on alias cf (and cf2). Each call to
        /// InitializeContentToContentDynamicFiltering rebuilds them for the alias of the branch
        /// about to be appended.
        /// </summary>
        private string _dynamicFilterJoin = string.Empty;
        private string _dynamicFilterWhere = string.Empty;
        private string _tagFilteringJoin = string.Empty;
        private string _tagFilteringWhere = string.Empty;
        private string _groupByJoinManualArticle = string.Empty;
        private string _articleTypeFilterString = string.Empty;
        /// <summary>
        /// Content-link condition. In OR mode it is built on the single alias ctc; in AND mode it
        /// spans the aliases ctcc, ctcp, ctcv, ctca and ctco. OrFilterEnabled decides which form is
        /// used.
        /// </summary>
        private string _contentToContentWhere = string.Empty;
        private string _sortByJoinAuthorArticle = string.Empty;
        private string _sortBySelectAuthorArticle = string.Empty;
        private string _groupByUnionSelectAuthorArticle = string.Empty;
        private string _whereAuthorArticle = string.Empty;
        private string _groupByJoinAuthorArticle = string.Empty;
        /// <summary>
        /// Bitmask condition on featured level for the general branch. It stays empty when subhome
        /// filtering is on, because the content-setting filter handles featured level in that case.
        /// </summary>
        private string _featuredLevelWhere = string.Empty;
        private string _siteWhere = string.Empty;
        private string _recentArticlesWhere = string.Empty;
        private string _contentToContentSettingJoin = string.Empty;
        private string _contentToContentSettingWhere = string.Empty;
        /// <summary>
        /// GROUP BY clauses that comment-count sorting appends to the end of each branch, so SUM
        /// over the joined comment rows yields one row per article.
        /// </summary>
        private string _groupArticleFilterForArticleComments = string.Empty;
        private string _groupManualArticleFilterForArticleComments = string.Empty;
        private string _groupAuthorArticleFilterForArticleComments = string.Empty;
        private string _articleTypeFilterStringAuthorArticle = string.Empty;
        /// <summary>
        /// The unpublished and enabled fragments are overwritten, not appended to, each time their
        /// Initialize method runs with a branch alias.
        /// </summary>
        private string _unpublishedArticleWhere = string.Empty;
        private string _enabledArticleWhere = string.Empty;
        /// <summary>
        /// Service created along with the builder and used to look up custom property definitions
        /// for sorting and grouping.
        /// </summary>
        private ArticleService _articleService = ServiceFactory.CreateService<ArticleService>();
        #endregion

        /// <summary>
        /// Converts a .NET type name to the SQL data type used in the query
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string GetDataType(string type)
        {
            // Maps the full type names of string, int and DateTime to VARCHAR, INT and DATETIME;
            // for example, "System.Int32" gives INT. Any other name yields an empty string. The
            // result is pasted into CAST(... AS type) by the sort and group CASE expressions.
            string sortType = string.Empty;

            if ((typeof(string).ToString()) == type)
            {
                sortType = "VARCHAR";
            }
            else if ((typeof(int).ToString()) == type)
            {
                sortType = "INT";
            }
            else if ((typeof(DateTime).ToString()) == type)
            {
                sortType = "DATETIME";
            }

            return sortType;
        }

        private static string GetDelimitedString(List<int> idList)
        {
            // Joins the ids with commas using invariant culture; for example, [4, 15, 16] gives
            // "4,15,16" and an empty list gives an empty string. Callers wrap the result in IN (
            // ).
            StringBuilder sb = new StringBuilder();
            foreach (int id in idList)
            {
                if (sb.Length > 0) sb.Append(Delimiter);
                sb.Append(id.ToString(CultureInfo.InvariantCulture));
            }

            return sb.ToString();
        }

        private static string GetSortOrder(SortOrder sortOrder)
        {
            // Ascending maps to ASC and Descending to DESC. Any other value, including Random,
            // keeps the ASC default.
            string sortOrderString = "ASC";
            switch (sortOrder)
            {
                case SortOrder.Ascending:
                    sortOrderString = "ASC";
                    break;
                case SortOrder.Descending:
                    sortOrderString = "DESC";
                    break;
                default:
                    break;
            }

            return sortOrderString;
        }

        private static string GetContentTypeId(ContentType contentType)
        {
            // Writes the enum's underlying integer, which is the value compared with the
            // content_type_id and associated_content_type_id columns.
            return ((int)contentType).ToString(CultureInfo.InvariantCulture);
        }

        private static string GetGroupNoneGroupName(ArticleListQueryParameter parameters)
        {
            // Text that replaces a blank groupBy value when grouped rows are ordered. For
            // ascending or random order, a run of Z characters sorts after ordinary letters and
            // digits. For descending order, a run of 1 characters sorts after letters and higher
            // digits. Either way, blank groups end up last. Other SortByOrder values return an
            // empty string.
            string val = string.Empty;
            switch (parameters.SortByOrder)
            {
                case SortOrder.Ascending:
                case SortOrder.Random:
                    val = "ZZZZZZZZZZZZZZZZZZZZZZ";
                    break;
                case SortOrder.Descending:
                    val = "11111111111111111111";
                    break;
            }

            return val;
        }

        #region Public Interface
        /// <summary>
        /// Returns the query string to be executed in the database.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string GetQuery(ArticleListQueryParameter parameters)
        {
            // Literal written into the page query's deleted condition; GetQuery always restricts
            // the page to non-deleted articles.
            int isDeleted = 0;
            StringBuilder mainQuery = new StringBuilder();
            if (parameters != null)
            {
                // The order of appends matters. The hierarchy CTE must open the batch, and both
                // temp tables must exist before the unpaged query refers to #categoryHierarchy or
                // #SearchOption.
                mainQuery.Append(GetCategoryHierarchy(parameters));
                mainQuery.Append(GetSearchOptionTempTable(parameters));
                // Passing true for articleRequest adds depth and published_date columns to
                // @sortedArticleIds under hierarchy sorting, which the ", depth" copy below
                // depends on.
                mainQuery.Append(GetArticleListQueryWithoutPaging(parameters, true));
                // Row numbers become page positions. With randomization they follow groupBy, which
                // the random draw sets to 999 and the manual inserts set to list positions or
                // NULL. Otherwise the constant (select 1) sets no order of its own.
                if (parameters.RandomizationEnabled)
                {
                    mainQuery.AppendLine("SELECT ROW_NUMBER() OVER (ORDER BY groupBy) AS row, article_id, groupBy ");
                }
                else
                {
                    mainQuery.AppendLine("SELECT ROW_NUMBER() OVER (ORDER BY (select 1)) AS row, article_id, groupBy ");
                }

                if (parameters.SortByCategoryHierarchy)
                {
                    mainQuery.Append(", depth ");
                }

                // Copying the unpaged result into a temp table lets the join below pick one page
                // by row number and lets COUNT(*) report the full total.
                mainQuery.AppendLine("INTO #pagedArticleIds FROM @sortedArticleIds order by groupBy");
                // GroupByOrder Descending appends desc to the insert's ORDER BY groupBy; any other
                // value leaves the default ascending order.
                if (parameters.GroupByOrder == SortOrder.Descending)
                {
                    mainQuery.Append(" desc ");
                }

                // Selects the article columns for each paged id, plus row and groupBy converted to
                // text with style 101.
                mainQuery.AppendLine("SELECT article.article_id as id, article_type_id, article.site_id, article_title,article_sub_title,");
                mainQuery.Append(" article_summary, date_published, start_date, end_date, published, external_url_id,");
                mainQuery.AppendLine("article.[enabled], article.modified, article.created,");
                mainQuery.AppendLine(" article_short_title, is_article_template, is_external, featured_identifier,");
                mainQuery.Append("thumbnail_image_code, article_template_id, open_new_window,flag1, flag2, flag3, flag4, search_content_modified, deleted, exclude_from_search,");
                mainQuery.AppendLine("CONVERT(VARCHAR, groupBy, 101) AS groupBy, row");
                mainQuery.AppendLine("FROM article");
                // BETWEEN includes both ends; for example, StartIndex 11 and EndIndex 20 return
                // rows 11 through 20, which is ten articles.
                mainQuery.AppendLine("INNER JOIN #pagedArticleIds ON article.article_id = ");
                mainQuery.Append("#pagedArticleIds.article_id AND #pagedArticleIds.row BETWEEN ");
                mainQuery.Append(parameters.StartIndex.ToString(CultureInfo.InvariantCulture));
                mainQuery.AppendLine(" AND ");
                mainQuery.AppendLine(parameters.EndIndex.ToString(CultureInfo.InvariantCulture));
                mainQuery.AppendLine(" WHERE article.deleted = " + isDeleted);
                // With hierarchy sorting the page is ordered by depth, then newest first within
                // each depth. Depth is 0 for the start category, 1 for its parents, and so on.
                if (parameters.SortByCategoryHierarchy)
                {
                    // A negative RelevancyDistance sets no limit. A value of 0 keeps depth 0 and
                    // below, which includes manual articles given depth -1 by
                    // RandomizedManualArticles.
                    if (parameters.RelevancyDistance >= 0)
                    {
                        mainQuery.AppendLine(" AND ");
                        mainQuery.AppendLine(" #pagedArticleIds.depth <=" + parameters.RelevancyDistance);
                    }

                    mainQuery.AppendLine(" ORDER BY #pagedArticleIds.depth asc, date_published desc \n");
                }
                else if (parameters.GroupBy.Count > 0)
                {
                    mainQuery.AppendLine(" ORDER BY row \n");
                }

                // @totalCount is assigned here but never declared in this text, so the executing
                // command must supply it as a parameter. It counts all paged ids, not only the
                // current page.
                mainQuery.AppendLine("SELECT @totalCount = COUNT(*) FROM #pagedArticleIds");
                // Temp tables are dropped in the same batch. #categoryHierarchy and #SearchOption
                // are dropped only under the same flags that created them.
                mainQuery.AppendLine("DROP TABLE #pagedArticleIds");
                mainQuery.AppendLine("DROP TABLE #articleIds");
                if (parameters.SortByCategoryHierarchy)
                {
                    mainQuery.AppendLine("DROP TABLE #categoryHierarchy\n");
                }

                if (parameters.SortBySearchOptionCount)
                {
                    mainQuery.AppendLine("DROP TABLE #SearchOption\n");
                }
            }

            return mainQuery.ToString();
        }

        /// <summary>
        /// Gets the query that will return articles and their associated
        /// content. 
        /// </summary>
        /// <param name="parameters">Instance of ArticleListQueryParameter.</param>
        /// <param name="associatedContentType">Type of associated content to
        /// be returned.</param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public string
            GetArticleToContentsQuery(ArticleListQueryParameter parameters,
                ContentType associatedContentType, int? siteId)
        {
            // Uses the same three prefixes as GetQuery but with articleRequest false, so
            // @sortedArticleIds holds only article_id and groupBy. It then adds one query over
            // content_to_content that reads the links of those articles.
            StringBuilder stringBuffer = new StringBuilder();
            if (parameters != null)
            {
                stringBuffer.Append(GetCategoryHierarchy(parameters));
                stringBuffer.Append(GetSearchOptionTempTable(parameters));
                stringBuffer.Append(GetArticleListQueryWithoutPaging(parameters, false));

                string columnSelect = string.Empty;
                string fromClause = string.Empty;
                string orderby = string.Empty;
                string parentVendorQuery = string.Empty;

                string contentToContentWhere = string.Empty;
                switch (associatedContentType)
                {
                    // For categories, the select opens a derived table with one row per
                    // article-category link. Each row is named by short_name, or by category_name
                    // when short_name is null or empty. The text closed after the main query
                    // groups these rows, so count is the number of listed articles linked to each
                    // category.
                    case ContentType.Category:
                        fromClause =
                            "FROM content_to_content INNER JOIN category ON " +
                            "content_to_content.associated_content_id = category.category_id \n ";
                        columnSelect = "SELECT content_id, content_name, " +
                                       "COUNT(*) AS count \n FROM (SELECT category_id AS content_id, " +
                                       "CASE WHEN short_name IS NULL OR short_name = '' THEN category_name " +
                                       "ELSE short_name END AS content_name ";
                        break;

                    case ContentType.Vendor:
                        // For vendors, rows are counted per vendor into a table variable. The
                        // UPDATE below then rewrites each child vendor's id and name to those of
                        // its parent, so a child's count is reported under the parent. A parent
                        // and its former children can therefore appear as separate rows that share
                        // one id.
                        columnSelect = "\nDECLARE @sortedVendorIds TABLE (" +
                            "content_id INT, content_name VARCHAR(100), count int)\n" +
                            "INSERT INTO @sortedVendorIds\n SELECT vendor_id AS content_id, vendor_name AS" +
                            " content_name, COUNT(*) AS count \n";
                        orderby = "GROUP BY vendor_id, vendor_name\n ORDER BY vendor_name ASC";
                        fromClause = "FROM content_to_content JOIN vendor ON " +
                                     "content_to_content.associated_content_id = vendor.vendor_id \n";

                        // link to parent vendor
                        parentVendorQuery = "\nUPDATE @sortedVendorIds SET content_id = pv.vendor_id, " +
                                            "content_name = pv.vendor_name FROM @sortedVendorIds sv\n" +
                                            "INNER JOIN vendor v " +
                                            "ON sv.content_id = v.vendor_id\n" +
                                            "INNER JOIN vendor pv " +
                                            "ON v.parent_vendor_id = pv.vendor_id " +
                                            "WHERE v.parent_vendor_id IS NOT NULL\n" +
                                            "SELECT * FROM @sortedVendorIds " +
                                            "ORDER BY content_name ASC";
                        // Only enabled vendors are counted. This fragment is placed between the
                        // type conditions and the content_id test.
                        contentToContentWhere = " AND vendor.enabled = 1 ";
                        break;
                    case ContentType.SearchOption:
                        // For search options, the query returns the raw content_id and
                        // content_type_id link rows of the listed articles, limited to enabled
                        // options and not grouped.
                        columnSelect = "\n SELECT content_id, content_type_id \n";
                        fromClause =
                            " FROM content_to_content " +
                            "INNER JOIN search_option ON content_to_content.associated_content_id = search_option.search_option_id\n";
                        contentToContentWhere = " AND search_option.enabled = 1\n";
                        break;
                }

                // For vendors, the assembled text reads: the INSERT ... SELECT, then FROM
                // content_to_content JOIN vendor, then WHERE content_type_id = <Article> AND
                // associated_content_type_id = <Vendor> AND vendor.enabled = 1 AND content_id IN
                // (SELECT article_id FROM @sortedArticleIds) AND content_to_content.[enabled] = 1.
                // After that come the GROUP BY and ORDER BY, then the parent UPDATE with its final
                // SELECT.
                string query = columnSelect + fromClause + "WHERE content_type_id = " +
                               GetContentTypeId(ContentType.Article) +
                               " AND associated_content_type_id = " +
                               GetContentTypeId(associatedContentType) +
                               " \n" + contentToContentWhere + "AND content_id IN " +
                               "(SELECT article_id FROM @sortedArticleIds) AND " +
                               "content_to_content.[enabled] = 1\n" + orderby + parentVendorQuery;

                // Closes the derived table that the category select opened, so its rows can be
                // grouped and counted per category.
                if (associatedContentType == ContentType.Category)
                {
                    query += "\n) content GROUP BY content_id, content_name " +
                             "ORDER BY content_name ASC";
                }

                stringBuffer.AppendLine(query);
                stringBuffer.AppendLine("\nDROP TABLE #articleIds\n");
            }

            return stringBuffer.ToString();
        }

        
        /// <summary>
        /// Builds the article list script, then returns one representative article_custom_property
        /// row for each distinct value of each requested property among the listed articles, with
        /// the property name joined in. Null and empty values are skipped. For each value, the row
        /// with the smallest article_custom_property_id is the one kept.
        /// </summary>
        public string
            GetArticleCustomPropertyQuery(ArticleListQueryParameter parameters, List<int> customPropertyIds)
        {
            StringBuilder mainQuery = new StringBuilder();
            string propertyIds = StringHelper.GetCommaSeparatedString(customPropertyIds);

            if (parameters != null)
            {
                mainQuery.Append(GetCategoryHierarchy(parameters));
                mainQuery.Append(GetSearchOptionTempTable(parameters));
                mainQuery.Append(GetArticleListQueryWithoutPaging(parameters, false));
                // For example, if three listed articles have property 8 set to 'red', 'red' and
                // 'blue', the temp table keeps two ids: the lower of the two 'red' rows and the
                // 'blue' row. The second SELECT then returns one 'red' row and one 'blue' row.
                string query = "SELECT MIN(article_custom_property_id) AS " +
                               "article_custom_property_id\n" +
                               "INTO #groupedCustomProperty\n" +
                               "FROM article_custom_property\n" +
                               "WHERE article_id IN " +
                               "(SELECT article_id FROM @sortedArticleIds) AND " +
                               "custom_property_id IN (" + propertyIds + ") AND " +
                               "(custom_property_value IS NOT NULL AND custom_property_value <> '')\n" +
                               "GROUP BY custom_property_value, custom_property_id \n" +
                               "SELECT article_custom_property_id AS id, article_id, acp.custom_property_id, " +
                               "cp.property_name, custom_property_value, [acp].modified, [acp].created, [acp].[enabled]\n" +
                               "FROM article_custom_property [acp]\n" +
                               "INNER JOIN custom_property cp ON\n" +
                               "cp.custom_property_id = acp.custom_property_id\n" +
                               "WHERE article_custom_property_id IN " +
                               "(SELECT article_custom_property_id FROM " +
                               "#groupedCustomProperty)";
                mainQuery.AppendLine(query);
                // The grouped id table and #articleIds are dropped once the rows have been
                // selected.
                mainQuery.AppendLine("DROP TABLE #groupedCustomProperty");
                mainQuery.AppendLine("\nDROP TABLE #articleIds");
            }

            return mainQuery.ToString();
        }
        #endregion

        #region Private Methods
        private string GetArticleListQueryWithoutPaging(ArticleListQueryParameter parameters, bool articleRequest)
        {
            // Writes SQL that selects every matching article into #articleIds and then fills
            // @sortedArticleIds in final order. The inner part is a UNION of up to four branches
            // (general, cross-site, manual and author), with a fallback when none applies. The
            // middle layer casts sortbyvalue and groupbyvalue into typed sortBy and groupBy
            // columns, and the outer layer writes those with article_id. articleRequest only
            // decides whether the hierarchy columns are declared and filled.
            StringBuilder mainQuery = new StringBuilder();

            // Initializes the variables that are used for filtering the article list
            InitializeFilter(parameters);

            // Initializes the variables that are used for grouping the article list
            InitializeGrouping(parameters);

            // Initializes the variables for sorting the article list
            InitializeSorting(parameters);

            // Initializes the variables for getting the manual articles
            InitializeManualArticles(parameters);

            // Initializes recenct article filtering variables.
            InitializeRecentArticlesFilter(parameters);

            // Initializes the variables for getting the authors articles
            InitializeAuthorArticles(parameters);

            // Initializes the variables need for fetaure level filtering
            InitializeFeaturedLevel(parameters);

            // This TOP is applied only by InitializeContentRelevancy. The random path reads
            // MaxNumberOfArticles on its own.
            if (parameters.MaxNumberOfArticles.HasValue)
            {
                _maxArticle = "TOP(" + parameters.MaxNumberOfArticles.Value.ToString(CultureInfo.InvariantCulture) + ") ";
            }

            // Determines if the query should filter on a category, product, vendor, or article id
            if ((parameters.CategoryIdList != null && parameters.CategoryIdList.Count > 0) ||
               (parameters.ProductIdList != null && parameters.ProductIdList.Count > 0) ||
               (parameters.VendorIdList != null && parameters.VendorIdList.Count > 0) ||
               (parameters.ArticleIdList != null && parameters.ArticleIdList.Count > 0) ||
               (parameters.SearchOptionIdList != null && parameters.SearchOptionIdList.Count > 0))
            {
                // OR mode uses one content_to_content join, ctc, so an article qualifies when any
                // of its links matches any list. AND mode joins once per non-empty list, so an
                // article needs a matching link for every list given.
                if (parameters.OrFilterEnabled)
                {
                    // Join to the content to content table
                    _contentToContentJoin = "INNER JOIN content_to_content ctc ON a.article_id = " +
                        "ctc.content_id AND ctc.enabled = 1 AND ctc.content_type_id=" + GetContentTypeId(ContentType.Article) + "\n";

                    // Creates the OR filtering logic for the query
                    InitializeContentToContentOrFiltering(parameters);

                    // Creates the content to content settting filtering using OR logic
                    InitializeContentToContentSettingOrFiltering(parameters);
                }
                else
                {
                    // Join to the content to content table as many times as needed
                    // then creates the AND filtering logic for the query
                    InitializeContentToContentAndJoin(parameters);

                    // Creates the content to content settting filtering using AND logic
                    InitializeContentToContentAndFiltering(parameters);
                    InitializeContentToContentSettingAndFiltering(parameters);
                }
            }

            // Initializes the variables that are used for dynamic content filtering
            InitializeContentToContentDynamicFiltering(parameters, "a");

            // Initializes the variables that are used for tag filtering
            InitializeTagFiltering(parameters, "a");

            // Filter based on PublishedOnlyState
            InitializeUnpublishedArticleFilter(parameters, "a");

            // Filter Enabled Article and Not Enabled using Published = 0
            InitializeEnabledArticleFilter(parameters, "a");

            // Join and filter on article type
            if (parameters.ArticleTypeIds != null && parameters.ArticleTypeIds.Count > 0)
            {
                // Explicit article types replace the site restriction, so articles of those types
                // are taken from any site. The a3 form is kept for the author branch.
                _articleTypeFilterString = " AND a.article_type_id IN (" + GetDelimitedString(parameters.ArticleTypeIds) + ")";
                _articleTypeFilterStringAuthorArticle = " AND a3.article_type_id IN (" + GetDelimitedString(parameters.ArticleTypeIds) + ")";
            }
            else // only filter articles by site id if not filtering on specific article type.
            {
                // Without explicit article types, the general and fallback branches limit rows to
                // SiteId; the author branch adds its own site condition.
                _siteWhere = "AND a.site_id = " + parameters.SiteId.ToString(CultureInfo.InvariantCulture);
            }

            // The outer layer writes sortBy, any second sort column, groupBy and article_id. The
            // middle layer turns each inner row's sortbyvalue and sortType into sortBy, for
            // example CAST(sortbyvalue AS DATETIME) for date sorting. Every union branch below
            // must therefore yield sortbyvalue, sortType, the optional group pair and article_id
            // in the same order.
            mainQuery.Append("SELECT " + _sortByColumn + _secondSortColumn + _groupBySelect + "\n" +
                "\tarticle_id\n" +
                "INTO #articleIds\n" +
                "FROM\n" +
                "\t(SELECT " + _sortByCase + _secondSortColumn + _groupByCase +
                "\t\tarticle_id\n" +
                "\tFROM (\n");

            // Creates a union of the different searches where flag is used to prevent comma
            // before first select when one of the searches is not added
            bool flag = false;

            // The general branch is added when any join fragment is set or when there are no
            // author ids, and only when ManualArticleIds is empty; that list must be non-null
            // here. As a result, author-only lists with no other joins skip this branch, and so
            // does any list that has manual ids.
            if ((!string.IsNullOrEmpty(_contentToContentJoin.Trim() +
                _filterByJoin.Trim() + _tagFilteringJoin.Trim() +
                _sortByJoin.Trim() + _groupByJoin.Trim())) ||
                parameters.AuthorIds == null ||
                parameters.AuthorIds.Count == 0)
            {
                if (parameters.ManualArticleIds.Count == 0)
                {
                    // build first search for articles
                    mainQuery.Append("SELECT " + _sortBySelect + _secondSortColumn + _groupByUnionSelect +
                        "a.article_id\n" +
                        "FROM article a " +
                        "INNER JOIN article_type at ON a.article_type_id " +
                        "= at.article_type_id AND at.enabled = 1\n" +
                        _contentToContentJoin + _tagFilteringJoin + _contentToContentSettingJoin +
                        _filterByJoin + _sortByJoin + _groupByJoin + _dynamicFilterJoin + _articleSearchOptionJoin);

                    // Every branch starts with is_article_template = 0. The geo condition is
                    // rebuilt inline for alias a. The comment-count GROUP BY, when set, comes last
                    // because it has to follow the WHERE.
                    mainQuery.Append(" WHERE a.is_article_template = 0 " +
                        _recentArticlesWhere +
                        _siteWhere + _tagFilteringWhere + _featuredLevelWhere + _contentToContentSettingWhere +
                        InitializeGeoFiltering(parameters, "a") + _enabledArticleWhere + _unpublishedArticleWhere +
                        _articleTypeFilterString + _dynamicFilterWhere + "\n" +
                        _contentToContentWhere + _groupArticleFilterForArticleComments);
                    flag = true;
                }
            }

            // With FilterBySite and cross-site types, this branch adds articles of those types
            // that are linked through content_to_content (alias ccs) to the current SiteId. It
            // overwrites _articleTypeFilterString with the cross-site type list.
            if (parameters.FilterBySite && parameters.CrossSiteArticleTypeIds != null && parameters.CrossSiteArticleTypeIds.Count > 0)
            {
                if (flag)
                    mainQuery.AppendLine("UNION");
                InitializeEnabledArticleFilter(parameters, "a");
                _articleTypeFilterString = " AND a.article_type_id IN (" + GetDelimitedString(parameters.CrossSiteArticleTypeIds) + ")";
                mainQuery.Append("SELECT " + _sortBySelect + _secondSortColumn + _groupByUnionSelect + "a.article_id\n");
                mainQuery.Append("FROM article a \n ");
                mainQuery.Append("INNER JOIN article_type at ON a.article_type_id = at.article_type_id AND at.enabled = 1 \n");
                mainQuery.Append("INNER JOIN content_to_content ccs ON ccs.content_id = a.article_id \n");
                mainQuery.Append(_filterByJoin + _sortByJoin + _groupByJoin + _dynamicFilterJoin);
                mainQuery.Append(" WHERE a.is_article_template = 0 AND ccs.content_type_id = 4 AND ccs.associated_content_type_id = 5 \n");
                // The site is matched through the link row's associated content id rather than
                // a.site_id, so articles owned by other sites can qualify.
                mainQuery.Append(" AND ccs.enabled = 1 AND ccs.associated_content_id = " + parameters.SiteId.ToString(CultureInfo.InvariantCulture));
                mainQuery.Append(InitializeGeoFiltering(parameters, "a"));
                mainQuery.Append(_enabledArticleWhere + "\n" + _articleTypeFilterString + _featuredLevelWhere + _dynamicFilterWhere + _groupArticleFilterForArticleComments);
                flag = true;
            }

            // build second search for manual articles if there are any manual article ids
            if (((parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0) && (!parameters.RandomizationEnabled)))
            {
                if (flag)
                    mainQuery.AppendLine("UNION");

                string contentToContentManualWhere = string.Empty;
                string manualContentToContentJoin = string.Empty;
                // manual article additional content to content filtering

                if (!string.IsNullOrEmpty(_contentToContentWhere))
                {
                    InitializeContentToContentOrFiltering(parameters);
                    contentToContentManualWhere = _contentToContentWhere;
                    manualContentToContentJoin = "INNER JOIN content_to_content ctc ON a2.article_id = " +
                        "ctc.content_id AND ctc.enabled = 1 AND ctc.content_type_id=" + GetContentTypeId(ContentType.Article) + "\n";
                }

                // These four calls replace the shared fragments with versions on alias a2. They
                // must run right before the append that reads those fragments.
                InitializeContentToContentDynamicFiltering(parameters, "a2");
                InitializeTagFiltering(parameters, "a2");
                InitializeUnpublishedArticleFilter(parameters, "a2");
                InitializeEnabledArticleFilter(parameters, "a2");

                // _whereManualArticle limits a2 to the manual ids. This branch has no site or
                // article-type condition.
                mainQuery.Append("SELECT " + _sortBySelectManualArticles + _groupByUnionSelectManualArticle +
                    "a2.article_id\n" +
                    "FROM article a2\n" + manualContentToContentJoin + _tagFilteringJoin + _contentToContentSettingJoin +
                    _sortByJoinManulaArticles + _groupByJoinManualArticle + _dynamicFilterJoin +
                    " WHERE a2.is_article_template = 0 " +
                    _enabledArticleWhere +
                    InitializeGeoFiltering(parameters, "a2") + _whereManualArticle + _tagFilteringWhere +
                    _dynamicFilterWhere + _unpublishedArticleWhere +
                    _contentToContentSettingWhere + contentToContentManualWhere + _groupManualArticleFilterForArticleComments);
                flag = true;
            }

            // Build out the third search where we build the rest of the article set
            if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
            {
                if (flag)
                    mainQuery.Append("UNION \n");

                // Tag, unpublished and enabled fragments are rebuilt for alias a3 before the
                // author select is appended.
                InitializeTagFiltering(parameters, "a3");
                InitializeUnpublishedArticleFilter(parameters, "a3");
                InitializeEnabledArticleFilter(parameters, "a3");

                mainQuery.Append("SELECT " + _sortBySelectAuthorArticle + _groupByUnionSelectAuthorArticle +
                    "a3.article_id\n FROM article a3 INNER JOIN article_to_author ata ON " +
                    "a3.article_id= ata.article_id \n" + _sortByJoinAuthorArticle + _tagFilteringJoin +
                    _dynamicFilterJoin + _groupByJoinAuthorArticle +
                    " WHERE a3.is_article_template = 0 " +
                    InitializeGeoFiltering(parameters, "a3") +
                    _tagFilteringWhere + _dynamicFilterWhere + _unpublishedArticleWhere +
                    _enabledArticleWhere + " AND a3.site_id = " + parameters.SiteId.ToString(CultureInfo.InvariantCulture) + _articleTypeFilterStringAuthorArticle + _whereAuthorArticle + _groupAuthorArticleFilterForArticleComments);
                flag = true;
            }

            // Fallback used when no branch was appended, for example when manual ids are combined
            // with randomization and there are no author or cross-site rows. It selects the
            // general article set with the OR content condition and one ctc join.
            if (!flag)
            {
                string contentToContentWhereClause = string.Empty;

                // Same rebuild as in the manual branch: the OR condition on ctc matches the single
                // join added here.
                if (!string.IsNullOrEmpty(_contentToContentWhere))
                {
                    InitializeContentToContentOrFiltering(parameters);
                    contentToContentWhereClause = "INNER JOIN content_to_content ctc ON a.article_id = " +
                        "ctc.content_id AND ctc.enabled = 1 AND ctc.content_type_id=" + GetContentTypeId(ContentType.Article) + "\n";
                }

                InitializeTagFiltering(parameters, "a");
                InitializeUnpublishedArticleFilter(parameters, "a");
                InitializeEnabledArticleFilter(parameters, "a");

                mainQuery.Append("SELECT " + _sortBySelect + _groupByUnionSelect + "a.article_id\n" +
                    "FROM article a\n" + _sortByJoin + contentToContentWhereClause + _groupByJoin + _tagFilteringJoin + _dynamicFilterJoin +
                       " WHERE a.is_article_template = 0 " +
                       _recentArticlesWhere +
                       _siteWhere + _tagFilteringWhere + _featuredLevelWhere +
                       _contentToContentWhere + _dynamicFilterWhere + _unpublishedArticleWhere +
                       _enabledArticleWhere + _articleTypeFilterString + "\n" + _groupArticleFilterForArticleComments);
            }

            // The ORDER BY on the SELECT INTO puts groupBy first when grouping is on, then sortBy
            // in the requested direction.
            mainQuery.Append(") AS filterdArticles) sortedArticles\n " +
                "ORDER BY " + _groupByOrder + _sortByOrder + "\n");

            // With grouping, each article's groupBy is the MIN over its rows, and the fill orders
            // by that value with blanks replaced by the GetGroupNoneGroupName text. Without
            // grouping, a NULL groupBy column keeps the table shape the same.
            string groupByColumn = string.Empty;
            string groupByOrderSortedArticle = string.Empty;
            if (!string.IsNullOrEmpty(_groupBySelect))
            {
                groupByColumn = ", MIN(groupBy) AS groupBy\n";
                groupByOrderSortedArticle = " MIN(CASE RTRIM(LTRIM(a.groupBy)) WHEN NULL THEN " +
                    "'" + GetGroupNoneGroupName(parameters) + "' WHEN '' THEN '" +
                    GetGroupNoneGroupName(parameters) + "' ELSE a.groupBy END) " +
                    GetSortOrder(parameters.GroupByOrder) + ",";
            }
            else
            {
                groupByColumn = ",NULL AS groupBy\n";
            }

            // Examples: a DateTime group property gives SMALLDATETIME, a string property gives
            // VARCHAR(32), and an int or any other type gives INT. Without grouping, the initial
            // System.String gives VARCHAR(32).
            string groupBySortedColumnDataType = "INT";
            switch (_groupByType)
            {
                case "System.DateTime":
                    groupBySortedColumnDataType = "SMALLDATETIME";
                    break;
                case "System.String":
                    groupBySortedColumnDataType = "VARCHAR(32)";
                    break;
                default:
                    break;
            }

            // The single & evaluates both operands. The depth and published_date columns exist
            // only for GetQuery under hierarchy sorting, matching the hierarchy inserts that
            // supply article_id, groupBy, level and date.
            if (parameters.SortByCategoryHierarchy & articleRequest)
            {
                // sort_id is an identity primary key, so the table also records insertion order.
                // Inserts without a column list skip it.
                mainQuery.Append("DECLARE @sortedArticleIds TABLE ( sort_id int identity(1,1) primary key,article_id INT, groupBy " + groupBySortedColumnDataType + ", depth INT, published_date smalldatetime)\n");
            }
            else
            {
                mainQuery.Append("DECLARE @sortedArticleIds TABLE ( sort_id int identity(1,1) primary key,article_id INT, groupBy " + groupBySortedColumnDataType + " )\n");
            }

            // Randomization draws a random subset of #articleIds. Otherwise
            // InitializeContentRelevancy inserts rows in sort order, limited by _maxArticle when
            // it is set.
            if (parameters.RandomizationEnabled)
            {
                mainQuery.Append(InitializeRandomization(parameters, groupBySortedColumnDataType,
                    groupByOrderSortedArticle, articleRequest));
            }
            else
            {
                mainQuery.Append(InitializeContentRelevancy(parameters, groupByOrderSortedArticle,
                    articleRequest, groupByColumn));
            }

            return mainQuery.ToString();
        }

        private static string InitializeGeoFiltering(ArticleListQueryParameter parameters, string alias)
        {
            // Builds an OR of four bit tests, one for each flag column, each against the matching
            // CountryFlag value cast to bigint. In T-SQL & binds tighter than >, so each test
            // reads (flag & mask) > 0. For example, CountryFlag1 = 6 matches an article whose
            // flag1 has bit 2 or bit 4 set. No GeoLocation gives an empty string.
            string geoWhere = string.Empty;
            if (parameters.GeoLocation != null)
            {
                geoWhere = " AND ((" + alias + ".flag1 & CAST(" + parameters.GeoLocation.CountryFlag1 +
                    " AS bigint) > 0) OR (" + alias + ".flag2 & CAST(" + parameters.GeoLocation.CountryFlag2 +
                    " AS bigint) > 0) OR (" + alias + ".flag3 & CAST(" + parameters.GeoLocation.CountryFlag3 +
                    " AS bigint) > 0) OR (" + alias + ".flag4 & CAST(" + parameters.GeoLocation.CountryFlag4 +
                    " AS bigint) > 0)) ";
            }

            return geoWhere;
        }

        private static void RandomizedManualArticles(ArticleListQueryParameter parameters, StringBuilder query,
            string contentToContentWhere, string contentToContentSettingJoin, string contentToContentSettingWhere)
        {
            // Under randomization, every manual article is inserted into @sortedArticleIds before
            // any random draw, whatever MaxNumberOfArticles says. Rows must be enabled, not
            // templates, pass the geo test, and pass the link and setting conditions handed in
            // when those are non-empty.
            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                string manualIdStringList = " AND a.article_id IN (" + GetDelimitedString(parameters.ManualArticleIds) + ") \n";

                // determines what the order by should be for manual articles
                // default to none
                string extraColumn = string.Empty;
                string extraValue = string.Empty;
                string groupBy = string.Empty;

                // Hierarchy sorting gives manual rows depth -1, one below the start category's 0,
                // so ordering by depth puts them first. Their groupBy is NULL.
                if (parameters.SortByCategoryHierarchy)
                {
                    // order by category heirarchy level within the random search
                    extraColumn = ", depth, published_date";
                    extraValue = ", -1 AS depth, a.date_published";
                    groupBy = "null AS groupBy,";
                }
                else
                {
                    // order by highest level sort on top
                    groupBy = ManualArticleSortByRelevence(parameters);
                }

                string joinCtc = string.Empty;
                // The ctc join is added only when the link condition is non-empty, and that
                // condition must use the ctc alias.
                if (!string.IsNullOrEmpty(contentToContentWhere))
                {
                    joinCtc = "INNER JOIN content_to_content ctc ON a.article_id = " +
                        "ctc.content_id AND ctc.enabled = 1 AND ctc.content_type_id=" + GetContentTypeId(ContentType.Article) + "\n";

                    // when sorting by category heirarchy the initial manual article query should only select the highest level articles
                    if (parameters.SortByCategoryHierarchy)
                    {
                        contentToContentWhere = "AND ((ctc.associated_content_id IN (SELECT id FROM #categoryHierarchy" +
                            " WHERE category_level = 0 ) AND ctc.associated_content_type_id = 1) )";
                    }
                }

                query.Append("INSERT INTO @sortedArticleIds (groupBy, article_id" + extraColumn + ")\n" +
                    "SELECT " + groupBy + "a.article_id" + extraValue +
                    " FROM article a\n" + joinCtc + contentToContentSettingJoin +
                    "WHERE" +
                    " a.is_article_template = 0 AND a.enabled = 1 " +
                    contentToContentWhere + contentToContentSettingWhere + manualIdStringList +
                    InitializeGeoFiltering(parameters, "a") +
                    "\n");

                // if there are more manual articles then there are max number of articles find a relative random set of manual articles
                if (parameters.MaxNumberOfArticles < parameters.ManualArticleIds.Count)
                {
                    query.Append("ORDER BY newid()\n");
                }
            }
        }

        private static string ManualArticleSortByRelevence(ArticleListQueryParameter parameters)
        {
            // Builds the groupBy expression for manual rows. When the manual ids outnumber
            // MaxNumberOfArticles, groupBy is NULL. Otherwise each id maps to its list index; for
            // example, [42, 7] gives CASE WHEN a.article_id = 42 THEN 0 WHEN a.article_id = 7 THEN
            // 1 END AS groupBy. Random draws get 999, so GetQuery's ordering by groupBy puts
            // manual entries first, in list order. A null maximum takes the CASE path.
            StringBuilder sb = new StringBuilder();
            if (parameters.MaxNumberOfArticles < parameters.ManualArticleIds.Count)
            {
                sb.Append("NULL AS groupBy, ");
            }
            else
            {
                int ct = 0;
                sb.Append("CASE ");
                foreach (int manualId in parameters.ManualArticleIds)
                {
                    sb.Append("WHEN a.article_id = ");
                    sb.Append(manualId.ToString(CultureInfo.InvariantCulture));
                    sb.Append(" THEN ");
                    sb.Append(ct.ToString(CultureInfo.InvariantCulture));
                    sb.Append(" ");
                    ct++;
                }
                sb.Append("END AS groupBy, ");
            }

            return sb.ToString();
        }

        private void InitializeSorting(ArticleListQueryParameter parameters)
        {
            // A SortBy that does not parse as an integer is treated as a list of custom property
            // ids. An integer is treated as an ArticleSort value and dispatched by
            // InitializeSortByDisplaySettings. Afterwards the method builds the middle-layer CASE
            // that casts values into the typed sortBy column, and the outer ORDER BY fragment.
            int value;
            if (!int.TryParse(parameters.SortBy, out value))
            {
                InitializeSortByCustomProperty(parameters);
            }
            else
            {
                // When no content list has entries, the value 9 is replaced by 0 before dispatch.
                // If any list is present, the requested value is kept.
                if ((parameters.CategoryIdList != null && parameters.CategoryIdList.Count > 0) ||
                        (parameters.ProductIdList != null && parameters.ProductIdList.Count > 0) ||
                        (parameters.VendorIdList != null && parameters.VendorIdList.Count > 0) ||
                        (parameters.ArticleIdList != null && parameters.ArticleIdList.Count > 0) ||
                        (parameters.SearchOptionIdList != null && parameters.SearchOptionIdList.Count > 0))
                {
                    // no need to change the sort
                }
                else
                {
                    if (value == 9)
                    {
                        value = 0;
                    }
                }

                _sortbyIds.Add(value);
                InitializeSortByDisplaySettings(parameters);
            }

            // Rows whose sortType differs from _sortType get a NULL sortBy. For example, _sortType
            // System.DateTime gives CASE WHEN sortType IS NOT NULL AND sortType =
            // 'System.DateTime' THEN CAST( sortbyvalue AS DATETIME) END AS sortBy.
            if (!string.IsNullOrEmpty(_sortType))
            {
                _sortByCase =
                    "CASE WHEN sortType IS NOT NULL AND sortType = '" + _sortType +
                    "' THEN CAST( sortbyvalue AS " + GetDataType(_sortType) + ") END AS sortBy,\n";
            }

            // Random order maps to ASC here; the randomness comes from InitializeRandomization
            // instead.
            _sortByOrder = "sortBy " + GetSortOrder(parameters.SortByOrder);
        }

        private void InitializeSortByDisplaySettings(ArticleListQueryParameter parameters)
        {
            // Reads only the first sort id. Each SortBy method sets _sortType and the select
            // fragment (and sometimes a join) for the general branch. It sets the manual and
            // author fragments only when those lists are non-empty.
            switch ((ArticleSort)_sortbyIds[0])
            {
                case ArticleSort.DatePublished:
                    SortByDatePublished(parameters);
                    break;
                case ArticleSort.NumberOfComments:
                    SortByNumberOfComments(parameters);
                    break;
                case ArticleSort.NumberOfViewsAll:
                    SortByAllViews(parameters);
                    break;
                case ArticleSort.NumberOfViewsForWeek:
                    SortByNumberOfViewsForWeek(parameters);
                    break;
                case ArticleSort.Title:
                    SortByTitle(parameters);
                    break;
                case ArticleSort.Relevance:
                    SortByRelevance(parameters);
                    break;
                case ArticleSort.SearchOption:
                    SortBySearchOption(parameters);
                    break;
                case ArticleSort.AssociateContentSortOrder:
                    SortByAssociateContentSortOrder(parameters);
                    break;

                // default of string
                default:
                    // Unrecognised values sort general and author rows by title but sort manual
                    // rows by their position in ManualArticleIds.
                    _sortType = typeof(string).ToString();
                    if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
                    {
                        // For example, ids [42, 7] give CASE a2.article_id WHEN 42 THEN 0 WHEN 7
                        // THEN 1 ELSE 2 END AS sortbyvalue, tagged with the string type name.
                        _sortBySelectManualArticles = "CASE a2.article_id";
                        for (int i = 0; i < parameters.ManualArticleIds.Count; i++)
                        {
                            int id = (int)parameters.ManualArticleIds[i];

                            // the else count is needed to make the query return the same results each time it is
                            // rerun. if the else condition is set to null then the database returns the results
                            // differently and info becomes part of the result set even when it wasn't before.
                            _sortBySelectManualArticles += string.Format(" WHEN {0} THEN {1}", id, i);
                        }

                        _sortBySelectManualArticles += string.Format(" ELSE {0} END AS sortbyvalue,", parameters.ManualArticleIds.Count);
                        _sortBySelectManualArticles += " '" + _sortType + "' AS sortType,\n";
                    }

                    if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
                    {
                        _sortBySelectAuthorArticle = "a3.article_title AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
                    }

                    _sortBySelect = "a.article_title AS sortbyvalue, '" + _sortType + "' AS sortType,\n";

                    break;
            }
        }

        private void SortByRelevance(ArticleListQueryParameter parameters)
        {
            // Ranks rows by which requested category they matched, in list order. Categories are
            // tested on ctc in OR mode and on ctcc in AND mode, matching the join alias in use.
            // FilterCategoryId on cf takes the next number without advancing the counter. Author
            // rows share the next constant, and manual rows continue the numbering. For example,
            // categories [10, 20] with authors and manual [5, 6] give 10→0, 20→1, filter
            // category→2, authors 2, 5→3, 6→4.
            _sortType = typeof(int).ToString();
            int relevanceOrder = 0;
            if (parameters.CategoryIdList != null && parameters.CategoryIdList.Count > 0)
            {
                StringBuilder stringBuffer = new StringBuilder();
                stringBuffer.Append("CASE ");
                foreach (int catId in parameters.CategoryIdList)
                {
                    if (parameters.OrFilterEnabled)
                    {
                        stringBuffer.Append("WHEN ctc.associated_content_id = ");
                    }
                    else
                    {
                        stringBuffer.Append("WHEN ctcc.associated_content_id = ");
                    }

                    stringBuffer.Append(catId.ToString(CultureInfo.InvariantCulture));
                    stringBuffer.Append(" THEN ");
                    stringBuffer.Append(relevanceOrder.ToString(CultureInfo.InvariantCulture));
                    stringBuffer.Append(" ");
                    relevanceOrder++;
                }

                if (parameters.FilterCategoryId > 0)
                {
                    stringBuffer.Append("WHEN cf.associated_content_id = ");
                    stringBuffer.Append(parameters.FilterCategoryId.ToString(CultureInfo.InvariantCulture));
                    stringBuffer.Append(" THEN ");
                    stringBuffer.Append(relevanceOrder.ToString(CultureInfo.InvariantCulture));
                    stringBuffer.Append(" ");
                }

                stringBuffer.Append("END AS sortbyvalue, '");
                stringBuffer.Append(_sortType);
                stringBuffer.Append("' AS sortType,\n");
                _sortBySelect = stringBuffer.ToString();
            }
            else
            {
                // With no category list, article_id itself becomes the relevance value.
                _sortBySelect = "a.article_id AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
            }

            if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
            {
                _sortBySelectAuthorArticle = relevanceOrder.ToString(CultureInfo.InvariantCulture) +
                    " AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
                relevanceOrder++;
            }

            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                StringBuilder stringBuffer = new StringBuilder();
                stringBuffer.Append("CASE ");
                foreach (int manualArticleId in parameters.ManualArticleIds)
                {
                    stringBuffer.Append("WHEN a2.article_id = ");
                    stringBuffer.Append(manualArticleId.ToString(CultureInfo.InvariantCulture));
                    stringBuffer.Append(" THEN ");
                    stringBuffer.Append(relevanceOrder.ToString(CultureInfo.InvariantCulture));
                    stringBuffer.Append(" ");
                    relevanceOrder++;
                }

                stringBuffer.Append("END AS sortbyvalue, '");
                stringBuffer.Append(_sortType);
                stringBuffer.Append("' AS sortType,\n");
                _sortBySelectManualArticles = stringBuffer.ToString();
            }
        }

        private void SortByTitle(ArticleListQueryParameter parameters)
        {
            // Sorts all three branches by article_title, compared as strings.
            _sortType = typeof(string).ToString();
            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                _sortBySelectManualArticles =
                    "a2.article_title AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
            }

            if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
            {
                _sortBySelectAuthorArticle =
                    "a3.article_title AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
            }

            _sortBySelect = "a.article_title AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
        }

        private void SortByNumberOfViewsForWeek(ArticleListQueryParameter parameters)
        {
            // Left-joins content_page_view_summary rows of summary type 1 for each branch, as
            // cpvs, cpvs2 and cpvs3, and sorts by views as integers. The outer joins keep articles
            // that have no summary row; their value is NULL.
            _sortType = typeof(int).ToString();
            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                _sortByJoinManulaArticles = "LEFT OUTER JOIN content_page_view_summary cpvs2 ON " +
                    "cpvs2.summary_type_id = " + 1.ToString(CultureInfo.InvariantCulture) + " AND cpvs2.content_type_id = " +
                    GetContentTypeId(ContentType.Article) + " AND cpvs2.content_id = a2.article_id";
                _sortBySelectManualArticles =
                    "cpvs2.views AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
            }

            if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
            {
                _sortBySelectAuthorArticle =
                    "cpvs3.views AS sortbyvalue, '" + _sortType + "' AS sortType,\n";

                _sortByJoinAuthorArticle = "LEFT OUTER JOIN content_page_view_summary cpvs3 ON " +
                    "cpvs3.summary_type_id = " + 1.ToString(CultureInfo.InvariantCulture) + " AND cpvs3.content_type_id = " +
                    GetContentTypeId(ContentType.Article) + " AND " +
                    "cpvs3.content_id = a3.article_id\n";
            }

            _sortByJoin = "LEFT OUTER JOIN content_page_view_summary cpvs ON " +
                "cpvs.summary_type_id = " + 1.ToString(CultureInfo.InvariantCulture) + " AND cpvs.content_type_id = " +
                GetContentTypeId(ContentType.Article) + " AND " +
                "cpvs.content_id = a.article_id\n";
            _sortBySelect =
                "cpvs.views AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
        }

        private void SortByAllViews(ArticleListQueryParameter parameters)
        {
            // Works like the weekly view sort, but joins the summary rows of the AllTime type.
            _sortType = typeof(int).ToString();
            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                _sortByJoinManulaArticles = "LEFT OUTER JOIN content_page_view_summary cpvs2 ON " +
                    "cpvs2.summary_type_id = " + ((int)ContentPageViewSummaryType.AllTime).ToString(CultureInfo.InvariantCulture) + " AND cpvs2.content_type_id = " +
                    GetContentTypeId(ContentType.Article) + " AND cpvs2.content_id = a2.article_id\n";
                _sortBySelectManualArticles =
                    "cpvs2.views AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
            }

            if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
            {
                _sortBySelectAuthorArticle =
                    "cpvs3.views AS sortbyvalue, '" + _sortType + "' AS sortType,\n";

                _sortByJoinAuthorArticle = "LEFT OUTER JOIN content_page_view_summary cpvs3 ON " +
                    "cpvs3.summary_type_id = " + ((int)ContentPageViewSummaryType.AllTime).ToString(CultureInfo.InvariantCulture) + " AND cpvs3.content_type_id = " +
                    GetContentTypeId(ContentType.Article) + " AND cpvs3.content_id = a3.article_id\n";
            }

            _sortByJoin = "LEFT OUTER JOIN content_page_view_summary cpvs ON " +
                "cpvs.summary_type_id = " + ((int)ContentPageViewSummaryType.AllTime).ToString(CultureInfo.InvariantCulture) + " AND cpvs.content_type_id = " +
                GetContentTypeId(ContentType.Article) + " AND cpvs.content_id = a.article_id\n";
            _sortBySelect =
                "cpvs.views AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
        }

        private void SortByNumberOfComments(ArticleListQueryParameter parameters)
        {
            // Counts enabled comments per article. The left join yields one row per comment, or a
            // single NULL row when there are none, and SUM(CASE ...) turns that into 3 for three
            // comments and 0 for none. The GROUP BY fields are set for every branch because the
            // aggregate needs each branch grouped by its own article id.
            _groupArticleFilterForArticleComments = " GROUP BY a.article_id \n";
            _groupAuthorArticleFilterForArticleComments = " GROUP BY a3.article_id \n";
            _groupManualArticleFilterForArticleComments = " GROUP BY a2.article_id \n";
            _sortType = typeof(int).ToString();
            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                _sortByJoinManulaArticles = "LEFT OUTER JOIN article_comment ac2 " +
                    "ON a2.article_id = ac2.article_id AND ac2.enabled = 1 \n";
                _sortBySelectManualArticles =
                    "SUM(CASE WHEN ac2.article_id IS NULL THEN 0 " +
                    "ELSE 1 END) AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
            }

            if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
            {
                _sortBySelectAuthorArticle =
                    "SUM(CASE WHEN ac3.article_id IS NULL THEN 0 " +
                    "ELSE 1 END) AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
                _sortByJoinAuthorArticle = "LEFT OUTER JOIN article_comment ac3 " +
                    "ON a3.article_id = ac3.article_id AND ac3.enabled = 1 \n";
            }

            _sortByJoin = "LEFT OUTER JOIN article_comment ac " +
                "ON a.article_id = ac.article_id AND ac.enabled = 1\n";
            _sortBySelect =
                "SUM(CASE WHEN ac.article_id IS NULL THEN 0 " +
                "ELSE 1 END) AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
        }

        private void SortByDatePublished(ArticleListQueryParameter parameters)
        {
            // Sorts all three branches by date_published, cast to DATETIME through the
            // System.DateTime type name.
            _sortType = typeof(DateTime).ToString();
            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                _sortBySelectManualArticles =
                    "a2.date_published AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
            }

            if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
            {
                _sortBySelectAuthorArticle =
                    "a3.date_published AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
            }

            _sortBySelect = "a.date_published AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
        }

        private void InitializeSortByCustomProperty(ArticleListQueryParameter parameters)
        {
            // Replaces _sortbyIds with the ids parsed from SortBy; at least one id is needed
            // because the first is indexed. The sort type comes from the first property's data
            // type.
            _sortbyIds = ArticleListSettingsHelper.GetCustomPropertyIdList(parameters.SortBy);
            string propertyIds = StringHelper.GetCommaSeparatedString(_sortbyIds);
            CustomProperty customProperty = _articleService.GetCustomProperty(_sortbyIds[0]);
            _sortType = customProperty.PropertyDataType;

            // Each branch left-joins its own property pair (acp2 for a, acp4 for a2, acp7 for a3),
            // limited to these ids, and reports the row's own property_data_type as sortType.
            // Through the CASE from InitializeSorting, values of properties whose type differs
            // from the first property's become NULL sortBy.
            _sortByJoin = "LEFT OUTER JOIN (article_custom_property acp2 INNER JOIN custom_property " +
                          "cp2 ON acp2.custom_property_id = cp2.custom_property_id) ON a.article_id = " +
                          "acp2.article_id AND acp2.custom_property_id IN (" +
                          propertyIds + ")\n";

            _sortBySelect = "acp2.custom_property_value AS sortbyvalue, " +
                            "cp2.property_data_type AS sortType,\n";

            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                _sortByJoinManulaArticles = "LEFT OUTER JOIN (article_custom_property acp4 " +
                    "INNER JOIN custom_property cp4 ON acp4.custom_property_id = " +
                    "cp4.custom_property_id) ON a2.article_id = acp4.article_id " +
                    " AND acp4.custom_property_id IN (" + propertyIds + ")\n";
                _sortBySelectManualArticles = "acp4.custom_property_value AS sortbyvalue, " +
                    "cp4.property_data_type AS sortType,\n";
            }

            if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
            {
                _sortByJoinAuthorArticle = "LEFT OUTER JOIN (article_custom_property acp7 " +
                    "INNER JOIN custom_property cp7 ON acp7.custom_property_id = " +
                    "cp7.custom_property_id) ON a3.article_id = acp7.article_id " +
                    " AND acp7.custom_property_id IN (" + propertyIds + ")\n";
                _sortBySelectAuthorArticle = "acp7.custom_property_value AS sortbyvalue, " +
                    "cp7.property_data_type AS sortType,\n";
            }
        }

        private void InitializeGrouping(ArticleListQueryParameter parameters)
        {
            // GroupBy must be non-null. Grouping mirrors sorting: each branch left-joins property
            // values (acp5, acp6, acp8) as groupbyvalue together with their type. The middle layer
            // casts values of the first property's type into groupBy, and _groupByOrder puts
            // groupBy ahead of sortBy. For example, an int property gives CAST( groupbyvalue AS
            // INT).
            if (parameters.GroupBy.Count > 0)
            {
                _groupByCustomProperties = _articleService.GetCustomProperties(parameters.GroupBy);
                _groupByType = _groupByCustomProperties[0].PropertyDataType;
                _groupBySelect = "groupBy,";
                _groupByOrder = "groupBy " + GetSortOrder(parameters.GroupByOrder) + ",";
                _groupByUnionSelect = "acp5.custom_property_value AS groupbyvalue, " +
                    "cp5.property_data_type AS groupType,\n";
                _groupByCase = "\t\tCASE WHEN groupType IS NOT NULL AND groupType = '" + _groupByType +
                    "' THEN CAST( groupbyvalue AS " + GetDataType(_groupByType) +
                    ") END AS groupBy,\n";
                _groupByJoin = " LEFT OUTER JOIN (article_custom_property acp5 INNER JOIN custom_property " +
                    "cp5 on acp5.custom_property_id = cp5.custom_property_id) ON a.article_id = acp5." +
                       "article_id AND acp5.custom_property_id IN (" +
                       StringHelper.GetCommaSeparatedString(parameters.GroupBy) + ")\n";
                if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
                {
                    _groupByJoinManualArticle = "LEFT OUTER JOIN (article_custom_property acp6 INNER JOIN" +
                        " custom_property cp6 ON acp6.custom_property_id = cp6.custom_property_id)" +
                        " ON a2.article_id = acp6.article_id " +
                        "AND acp6.custom_property_id IN (" +
                        StringHelper.GetCommaSeparatedString(parameters.GroupBy) + ")\n";
                    _groupByUnionSelectManualArticle =
                        "acp6.custom_property_value AS groupbyvalue, " +
                        "cp6.property_data_type AS groupType,\n";
                }

                if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
                {
                    _groupByJoinAuthorArticle = "LEFT OUTER JOIN (article_custom_property acp8 INNER JOIN" +
                        " custom_property cp8 ON acp8.custom_property_id = cp8.custom_property_id)" +
                        " ON a3.article_id = acp8.article_id " +
                        "AND acp8.custom_property_id IN (" +
                        StringHelper.GetCommaSeparatedString(parameters.GroupBy) + ")\n";
                    _groupByUnionSelectAuthorArticle =
                        "acp8.custom_property_value AS groupbyvalue, " +
                        "cp8.property_data_type AS groupType,\n";
                }
            }
        }

        private void InitializeFilter(ArticleListQueryParameter parameters)
        {
            // Builds custom-property joins for the general branch. CustomFilterParameterId and
            // CustomFilterParameterValues pair up by index, so the value list must be at least as
            // long as the id list in AND mode.
            if (parameters.CustomFilterParameterId.Count > 0)
            {
                string innerOrOuter = string.Empty;
                // When a category or vendor filter is set, the joins become LEFT OUTER and the
                // dynamic filter tests the property values in its WHERE expression. An inner join
                // would drop articles before that expression could keep them.
                if (parameters.FilterCategoryId > 0 || parameters.FilterVendorId > 0)
                {
                    innerOrOuter = "LEFT OUTER JOIN ";
                }
                else
                {
                    innerOrOuter = "INNER JOIN ";
                }

                // AND mode adds one join per pair (acp1/cp1, acp2/cp2, and so on), each requiring
                // its id and value. For example, ids [3, 8] with values ['red', 'large'] require
                // both property 3 = 'red' and property 8 = 'large' when the joins are inner joins.
                if (parameters.CustomFilterAndFilterEnabled)
                {
                    string tableAlias = string.Empty;
                    string propertyAlias = string.Empty;
                    for (int i = 0; i < parameters.CustomFilterParameterId.Count; ++i)
                    {
                        tableAlias = "acp" + (i + 1);
                        propertyAlias = "cp" + (i + 1);
                        _filterByJoin = _filterByJoin + innerOrOuter + "(article_custom_property " + tableAlias +
                            " INNER JOIN custom_property " + propertyAlias + " ON " + tableAlias +
                            ".custom_property_id = " + propertyAlias + ".custom_property_id) ON " +
                            "a.article_id = " + tableAlias + ".article_id AND " + tableAlias + ".custom_property_id = " + parameters.CustomFilterParameterId[i] +
                            " AND " + tableAlias + ".custom_property_value = '" + ReplaceApostropheSymbol(parameters.CustomFilterParameterValues[i]) + "'\n";
                    }
                }
                else
                {
                    // OR mode adds a single acp1 join where the id is in the id list and the value
                    // is in the value list. The two lists are matched independently, so in the
                    // example above property 8 = 'red' would also pass.
                    string idString = GenerateCustomPropertyFilterIdQuery(parameters);
                    string valueString = GenerateCustomPropertyFilterValueQuery(parameters);
                    _filterByJoin = innerOrOuter + "(article_custom_property acp1 INNER JOIN custom_property cp1 " +
                        "ON acp1.custom_property_id = cp1.custom_property_id) ON " +
                        "a.article_id = acp1.article_id AND acp1.custom_property_id IN " +
                        idString + valueString;
                }
            }
        }

        private void InitializeContentToContentOrFiltering(ArticleListQueryParameter parameters)
        {
            // Builds " AND (...)" with one parenthesised test per non-empty list on alias ctc,
            // joined by OR. For example, categories [10] and vendors [7] give AND
            // ((ctc.associated_content_id IN (10) AND type = Category) OR
            // (ctc.associated_content_id IN (7) AND type = Vendor)). An article linked to several
            // listed items yields several rows, which GROUP BY article_id later collapses.
            StringBuilder stringBuffer = new StringBuilder();
            stringBuffer.Append(" AND (");
            bool flag = false;
            if (parameters.CategoryIdList != null && parameters.CategoryIdList.Count > 0 && !parameters.SortByCategoryHierarchy)
            {
                stringBuffer.AppendLine("(ctc.associated_content_id IN (");
                stringBuffer.Append(GetDelimitedString(parameters.CategoryIdList));
                stringBuffer.AppendLine(") AND ctc.associated_content_type_id =");
                stringBuffer.AppendLine(GetContentTypeId(ContentType.Category));
                stringBuffer.AppendLine(") ");
                flag = true;
            }
            else if (parameters.CategoryIdList != null && parameters.CategoryIdList.Count > 0 && parameters.SortByCategoryHierarchy)
            {
                stringBuffer.AppendLine("(ctc.associated_content_id IN (SELECT id FROM #categoryHierarchy");
                stringBuffer.AppendLine(") AND ctc.associated_content_type_id =");
                stringBuffer.AppendLine(GetContentTypeId(ContentType.Category));
                stringBuffer.AppendLine(") ");
                flag = true;
            }

            if (parameters.ProductIdList != null && parameters.ProductIdList.Count > 0)
            {
                if (flag)
                    stringBuffer.Append("OR ");
                stringBuffer.Append("(ctc.associated_content_id IN (");
                stringBuffer.Append(GetDelimitedString(parameters.ProductIdList));
                stringBuffer.Append(")AND ctc.associated_content_type_id =");
                stringBuffer.Append(GetContentTypeId(ContentType.Product));
                stringBuffer.Append(") ");
                flag = true;
            }

            if (parameters.VendorIdList != null && parameters.VendorIdList.Count > 0)
            {
                if (flag)
                    stringBuffer.Append("OR ");
                stringBuffer.Append("(ctc.associated_content_id IN (");
                stringBuffer.Append(GetDelimitedString(parameters.VendorIdList));
                stringBuffer.Append(") AND ctc.associated_content_type_id =");
                stringBuffer.Append(GetContentTypeId(ContentType.Vendor));
                stringBuffer.Append(") ");
                flag = true;
            }

            if (parameters.ArticleIdList != null && parameters.ArticleIdList.Count > 0)
            {
                if (flag)
                    stringBuffer.Append("OR ");
                stringBuffer.Append("(ctc.associated_content_id IN (");
                stringBuffer.Append(GetDelimitedString(parameters.ArticleIdList));
                stringBuffer.Append(") AND ctc.associated_content_type_id =");
                stringBuffer.Append(GetContentTypeId(ContentType.Article));
                stringBuffer.Append(") ");
                flag = true;
            }

            if (parameters.SearchOptionIdList != null && parameters.SearchOptionIdList.Count > 0)
            {
                if (flag) stringBuffer.Append("OR ");
                stringBuffer.Append("(ctc.associated_content_id IN (");
                stringBuffer.Append(GetDelimitedString(parameters.SearchOptionIdList));
                stringBuffer.Append(") AND ctc.associated_content_type_id =");
                stringBuffer.Append(GetContentTypeId(ContentType.SearchOption));
                stringBuffer.Append(") ");
                flag = true;
            }

            // Callers reach this method only when at least one list has entries, so the
            // parentheses always contain a test.
            stringBuffer.Append(")");

            _contentToContentWhere = stringBuffer.ToString();
        }

        private void InitializeManualArticles(ArticleListQueryParameter parameters)
        {
            // The manual-id condition is only needed for the union's manual branch, which runs
            // only without randomization.
            if (!parameters.RandomizationEnabled &&
                   (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0))
            {
                _whereManualArticle = " AND" +
                    " a2.article_id IN (" +
                    GetDelimitedString(parameters.ManualArticleIds) + ")\n";
            }
        }

        private void InitializeAuthorArticles(ArticleListQueryParameter parameters)
        {
            // Restricts the author branch to articles joined through article_to_author to any of
            // the given authors.
            if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
            {
                _whereAuthorArticle = " AND ata.author_id IN (" + GetDelimitedString(parameters.AuthorIds) + ")\n";
            }
        }

        private void InitializeFeaturedLevel(ArticleListQueryParameter parameters)
        {
            // Without subhome filtering, a positive FeaturedLevel is tested as a bitmask. For
            // example, 5 gives (5 & a.featured_identifier) > 0, which matches identifiers with bit
            // 1 or bit 4 set. Zero or a negative level requires featured_identifier = 0, and null
            // adds nothing.
            if (!parameters.SubhomeFilteringEnabled)
            {
                if (parameters.FeaturedLevel != null)
                {
                    if (parameters.FeaturedLevel > 0)
                    {
                        _featuredLevelWhere = " AND (" +
                            parameters.FeaturedLevel.Value.ToString(CultureInfo.InvariantCulture) +
                            " & a.featured_identifier > 0) ";
                    }
                    else
                    {
                        _featuredLevelWhere = " AND a.featured_identifier = 0 ";
                    }
                }
            }
        }

        private void InitializeRecentArticlesFilter(ArticleListQueryParameter parameters)
        {
            if (parameters.DisplayRecentArticles)
            {
                // Looks back RecentArticlesFrom times 30 days from this machine's current time;
                // for example, 3 means 90 days. The cutoff is turned into text with the current
                // culture's default format and then read by SQL Server with style 101. The upper
                // bound is GETDATE() on the database server.
                TimeSpan ts = new TimeSpan(parameters.RecentArticlesFrom * 30, 0, 0, 0);
                DateTime dt = DateTime.Now.Subtract(ts);
                _recentArticlesWhere = " AND " +
                    "a.date_published BETWEEN CONVERT(datetime, '" + dt + "', 101) AND GETDATE() ";
            }
        }

        private void InitializeContentToContentSettingOrFiltering(ArticleListQueryParameter parameters)
        {
            // With subhome filtering and a FeaturedLevel, an article's category link must carry a
            // FeaturedLevel setting whose value shares a bit with the requested level. The setting
            // is joined through the OR-mode alias ctc.
            if (parameters.SubhomeFilteringEnabled)
            {
                if (parameters.FeaturedLevel != null)
                {
                    _contentToContentSettingJoin = "INNER JOIN dbo.content_to_content_setting ctcs " +
                        "ON ctcs.content_to_content_id = ctc.content_to_content_id AND " +
                        "ctc.associated_content_type_id=" + GetContentTypeId(ContentType.Category);
                    _contentToContentSettingWhere = "AND ctcs.setting_name='FeaturedLevel' AND (" +
                        parameters.FeaturedLevel.Value.ToString(CultureInfo.InvariantCulture) +
                        " & CAST(ctcs.setting_value AS INT) > 0) ";
                }
            }
        }

        private void InitializeContentToContentSettingAndFiltering(ArticleListQueryParameter parameters)
        {
            // Same setting filter as the OR version, but joined through ctcc, the category alias
            // created by the AND-mode joins.
            if (parameters.SubhomeFilteringEnabled)
            {
                if (parameters.FeaturedLevel != null)
                {
                    _contentToContentSettingJoin = "INNER JOIN dbo.content_to_content_setting ctcs " +
                        "ON ctcs.content_to_content_id = ctcc.content_to_content_id AND " +
                        "ctcc.associated_content_type_id=" + GetContentTypeId(ContentType.Category);
                    _contentToContentSettingWhere = "AND ctcs.setting_name='FeaturedLevel' AND (" +
                        parameters.FeaturedLevel.Value.ToString(CultureInfo.InvariantCulture) +
                        " & CAST(ctcs.setting_value AS INT) > 0) ";
                }
            }
        }

        private void InitializeContentToContentDynamicFiltering(ArticleListQueryParameter parameters, string alias)
        {
            // Both fields are always reassigned, to empty strings when neither filter id is
            // positive, so a call with a new alias fully replaces the previous branch's text.
            StringBuilder joinString = new StringBuilder();
            StringBuilder whereString = new StringBuilder();
            string dynamicFilteringAlias = "cf";

            if (parameters.FilterCategoryId > 0 || parameters.FilterVendorId > 0)
            {
                List<int> vendorIds = new List<int>();

                // The vendor filter covers FilterVendorId and all of its child ids, so
                // FilterChildVendorIdList must be non-null whenever a vendor id is set.
                if (parameters.FilterVendorId > 0)
                {
                    // add vendor filtering
                    vendorIds.Add(parameters.FilterVendorId);
                    vendorIds.AddRange(parameters.FilterChildVendorIdList);
                }

                joinString.Append("INNER JOIN content_to_content " + dynamicFilteringAlias + " ON " + alias + ".article_id = ");
                joinString.Append(dynamicFilteringAlias + ".content_id AND " + dynamicFilteringAlias + ".enabled = 1 AND " + dynamicFilteringAlias + ".content_type_id = ");
                joinString.Append(GetContentTypeId(ContentType.Article));
                joinString.Append(" \n");
                // With both filters set, for example category 12 and vendor 3 with children [4,
                // 5], the result reads AND ((cf category = 12) OR (cf vendor IN (3,4,5)) <custom
                // property tests> ).
                if (parameters.FilterCategoryId > 0 && parameters.FilterVendorId > 0)
                {
                    whereString.Append("\n AND ((" + dynamicFilteringAlias + ".associated_content_id = ");
                    whereString.Append(parameters.FilterCategoryId.ToString(CultureInfo.InvariantCulture));
                    whereString.Append(" AND " + dynamicFilteringAlias + ".associated_content_type_id = ");
                    whereString.Append(GetContentTypeId(ContentType.Category));

                    // With CustomFilterAndFilterEnabled, a second join, cf2, lets one link match
                    // the category while another matches a vendor, and OR becomes AND.
                    if (parameters.CustomFilterAndFilterEnabled)
                    {
                        dynamicFilteringAlias = "cf2";
                        joinString.Append("INNER JOIN content_to_content " + dynamicFilteringAlias + " ON " + alias + ".article_id = ");
                        joinString.Append(dynamicFilteringAlias + ".content_id AND " + dynamicFilteringAlias + ".enabled = 1 AND " + dynamicFilteringAlias + ".content_type_id = ");
                        joinString.Append(GetContentTypeId(ContentType.Article));
                        joinString.Append(" \n");
                        whereString.Append(") AND (");
                    }
                    else
                    {
                        whereString.Append(") OR (");
                    }

                    whereString.Append(dynamicFilteringAlias + ".associated_content_id IN (");
                    whereString.Append(GetDelimitedString(vendorIds));
                    whereString.Append(") AND " + dynamicFilteringAlias + ".associated_content_type_id = ");
                    whereString.Append(GetContentTypeId(ContentType.Vendor));
                    whereString.Append(") ");
                    whereString.Append(InitializeCustomPropertyDynamicFiltering(parameters));
                    whereString.Append(" )");
                }
                else if (parameters.FilterCategoryId > 0)
                {
                    whereString.Append("\n AND (");
                    whereString.Append("(" + dynamicFilteringAlias + ".associated_content_id = ");
                    whereString.Append(parameters.FilterCategoryId.ToString(CultureInfo.InvariantCulture));
                    whereString.Append(" AND " + dynamicFilteringAlias + ".associated_content_type_id = ");
                    whereString.Append(GetContentTypeId(ContentType.Category));
                    whereString.Append(") ");
                    whereString.Append(InitializeCustomPropertyDynamicFiltering(parameters));
                    whereString.Append(" )");
                }
                else
                {
                    whereString.Append("\n AND (");
                    whereString.Append("(" + dynamicFilteringAlias + ".associated_content_id IN (");
                    whereString.Append(GetDelimitedString(vendorIds));
                    whereString.Append(") AND " + dynamicFilteringAlias + ".associated_content_type_id = ");
                    whereString.Append(GetContentTypeId(ContentType.Vendor));
                    whereString.Append(") ");
                    whereString.Append(InitializeCustomPropertyDynamicFiltering(parameters));
                    whereString.Append(" )");
                }
            }

            _dynamicFilterJoin = joinString.ToString();
            _dynamicFilterWhere = whereString.ToString();
        }

        private string InitializeCustomPropertyDynamicFiltering(ArticleListQueryParameter parameters)
        {
            // Adds the custom-property tests to the dynamic filter, using the acp aliases created
            // by InitializeFilter's joins. AND mode repeats one test per id and value pair. OR
            // mode adds an alternative on acp1 with the id and value IN lists.
            StringBuilder customFilteringWhere = new StringBuilder();
            if (parameters.CustomFilterParameterId.Count > 0)
            {
                if (parameters.CustomFilterAndFilterEnabled)
                {
                    for (int i = 0; i < parameters.CustomFilterParameterId.Count; ++i)
                    {
                        string tableAlias = "acp" + (i + 1);
                        customFilteringWhere.Append(" AND (");
                        customFilteringWhere.Append(string.Format("{0}.custom_property_id = {1} AND ",
                            tableAlias, parameters.CustomFilterParameterId[i]));
                        customFilteringWhere.Append(string.Format("{0}.custom_property_value = '{1}'",
                            tableAlias, ReplaceApostropheSymbol(parameters.CustomFilterParameterValues[i])));
                        customFilteringWhere.Append(") ");
                    }
                }
                else
                {
                    customFilteringWhere.Append(" OR (");
                    customFilteringWhere.Append("acp1.custom_property_id IN");
                    customFilteringWhere.Append(GenerateCustomPropertyFilterIdQuery(parameters));
                    customFilteringWhere.Append(GenerateCustomPropertyFilterValueQuery(parameters));
                    customFilteringWhere.Append(") ");
                }
            }

            return customFilteringWhere.ToString();
        }

        private void InitializeTagFiltering(ArticleListQueryParameter parameters, string alias)
        {
            // Splits FilteringTags on commas and quotes each piece with its apostrophes doubled;
            // spaces next to commas are kept. For example, "news,sports" gives tg.tag IN
            // ('news','sports'). The join requires at least one listed tag, and the fields keep
            // their earlier value when FilterByTags is false.
            if (parameters.FilterByTags)
            {
                string[] tags = parameters.FilteringTags.Split(",".ToCharArray());
                string tagList = string.Empty;

                // wraps each tag in single quotes
                foreach (string tag in tags)
                {
                    if (string.IsNullOrEmpty(tagList))
                    {
                        tagList = "'" + ReplaceApostropheSymbol(tag) + "'";
                    }
                    else
                    {
                        tagList = tagList + ",'" + ReplaceApostropheSymbol(tag) + "'";
                    }
                }

                _tagFilteringJoin = "INNER JOIN content_tag ct ON ct.content_id = " +
                    "" + alias + ".article_id AND ct.content_type_id = 4\n INNER JOIN tag tg ON" +
                    " tg.content_tag_id = ct.content_tag_id\n";
                _tagFilteringWhere = " AND tg.tag IN (" + tagList + ") ";
            }
        }

        private void InitializeUnpublishedArticleFilter(ArticleListQueryParameter parameters, String alias)
        {
            // Cleared first so a branch without DatePublished drops the previous branch's
            // condition. When DatePublished is set, only articles published on or after it are
            // kept, with the date read using style 101.
            _unpublishedArticleWhere = string.Empty;
            if (!string.IsNullOrEmpty(parameters.DatePublished))
            {

                _unpublishedArticleWhere = " AND " + alias + ".date_published >= CONVERT(datetime, '" + ReplaceApostropheSymbol(parameters.DatePublished) + "', 101) ";
            }
        }

        private void InitializeEnabledArticleFilter(ArticleListQueryParameter parameters, String alias)
        {
            // Requires enabled = 1 by default. When DatePublished is set, this becomes published =
            // 0 instead, so together with the date filter the list holds unpublished articles
            // whatever their enabled flag.
            _enabledArticleWhere = " AND " + alias + ".enabled = 1";
            if (!string.IsNullOrEmpty(parameters.DatePublished))
            {
                _enabledArticleWhere = " AND " + alias + ".published = 0";
            }
        }

        /// <summary>
        /// Returns the query string to retrieve the article list for the admin.
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="articleTypeId"></param>
        /// <param name="isArticleTemplate"></param>
        /// <param name="title"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="featuredLevel"></param>
        /// <param name="authorId"></param>
        /// <param name="pageStart"></param>
        /// <param name="pageEnd"></param>
        /// <param name="enabled"></param>
        /// <param name="publishedOnly"></param>
        /// <param name="sortBy"></param>
        /// <param name="sortOrder"></param>
        /// <param name="deleted"></param>
        /// <returns></returns>
        public string GetAdminArticleListQuery(int siteId, int? articleTypeId, bool isArticleTemplate, string title, DateTime? startDate, DateTime? endDate, int? featuredLevel, int? authorId, int pageStart, int pageEnd, bool? enabled, bool? publishedOnly, string sortBy, string sortOrder, bool deleted)
        {
            // Every optional argument starts as the null sentinel, and only supplied values become
            // SQL literals. Dates are written in the invariant format MM/dd/yyyy HH:mm:ss and
            // wrapped in quotes, and apostrophes in the title are doubled.
            string isArticleTemplateInt = "0";
            string enabledState = NullState;
            string publishedOnlyState = NullState;
            string title1 = NullState;
            string startDateString = NullState;
            string endDateString = NullState;
            string articleTypeIdString = NullState;
            string featuredLevelString = NullState;
            string authorIdString = NullState;
            int isDeleted = 0;

            if (isArticleTemplate)
            {
                isArticleTemplateInt = TrueState;
            }

            if (enabled != null)
            {
                if (enabled.Value == true)
                    enabledState = TrueState;
                else
                    enabledState = FalseState;
            }

            if (publishedOnly != null)
            {
                if (publishedOnly.Value == true)
                    publishedOnlyState = TrueState;
                else
                    publishedOnlyState = FalseState;
            }

            if (articleTypeId != null)
            {
                articleTypeIdString = articleTypeId.Value.ToString(CultureInfo.InvariantCulture);
            }

            if (startDate != null)
            {
                startDateString = "'" + startDate.Value.ToString(CultureInfo.InvariantCulture) + "'";
            }

            if (endDate != null)
            {
                endDateString = "'" + endDate.Value.ToString(CultureInfo.InvariantCulture) + "'";
            }

            if (!string.IsNullOrEmpty(title))
            {
                title1 = "'" + ReplaceApostropheSymbol(title) + "'";
            }

            // Only letters, digits and underscores may form the sort column name; an empty or
            // otherwise invalid value falls back to article_title.
            if (string.IsNullOrEmpty(sortBy) || sortBy.Any(ch => !char.IsLetterOrDigit(ch) && ch != '_'))
            {
                sortBy = "article_title";
            }

            // Only asc or desc, in any case, is kept; anything else becomes asc.
            if (string.IsNullOrEmpty(sortOrder) ||
                (!sortOrder.Equals("asc", StringComparison.OrdinalIgnoreCase) && !sortOrder.Equals("desc", StringComparison.OrdinalIgnoreCase)))
            {
                sortOrder = "asc";
            }

            if (featuredLevel != null)
            {
                featuredLevelString = featuredLevel.Value.ToString(CultureInfo.InvariantCulture);
            }

            if (authorId != null)
            {
                authorIdString = authorId.Value.ToString(CultureInfo.InvariantCulture);
            }

            if (deleted)
                isDeleted = 1;
            else
                isDeleted = 0;

            StringBuilder mainQuery = new StringBuilder();
            // For example, sortBy "date_published" with "desc" gives ROW_NUMBER() over (order by
            // [article].date_published desc, [article].article_id). The id breaks ties, so equal
            // values still get a fixed order across pages.
            mainQuery.AppendLine(" SELECT (ROW_NUMBER() over (order by [article]." + sortBy.ToLower(System.Globalization.CultureInfo.InvariantCulture));
            mainQuery.AppendLine(" " + sortOrder + ", [article].article_id ))");
            mainQuery.AppendLine(" AS row, [article].article_id AS id, [article].article_type_id, [article].site_id,");
            mainQuery.AppendLine(" [article].article_title, [article].article_sub_title, [article].article_summary, [article].[enabled], [article].modified, [article].created,[article].article_short_title,");
            mainQuery.AppendLine(" [article].is_article_template,[article].is_external,[article].featured_identifier, [article].thumbnail_image_code,");
            mainQuery.AppendLine(" [article].external_url_id,[article].date_published,[article].start_date,[article].end_date,[article].published,[article].article_template_id,");
            mainQuery.AppendLine(" [article].open_new_window, [article].flag1, [article].flag2, [article].flag3, [article].flag4, [article].search_content_modified, [article].deleted, [article].exclude_from_search INTO #Articles");
            mainQuery.AppendLine(" FROM [article] WITH(NOLOCK)");
            // The author join goes before WHERE and keeps only articles linked to that author.
            mainQuery.AppendLine(GetAuthorParameterClause(authorIdString));
            mainQuery.AppendLine(" WHERE [article].deleted = " + isDeleted);
            mainQuery.AppendLine(" AND [article].is_article_template = " + isArticleTemplateInt);
            mainQuery.AppendLine(GetDateParameterClause(startDateString, endDateString));
            mainQuery.AppendLine(GetTitleParameterClause(title1));
            // With articleTypeId null the text reads (null IS NULL AND site_id = 3 ) OR
            // article_type_id = null, which keeps only site 3. With articleTypeId 5 it reads (5 IS
            // NULL AND ...) OR article_type_id = 5, which keeps type 5 from any site.
            mainQuery.AppendLine(" AND ((" + articleTypeIdString + " IS NULL AND [article].site_id = ");
            mainQuery.AppendLine(siteId.ToString(CultureInfo.InvariantCulture) + " ) OR [article].article_type_id = ");
            mainQuery.AppendLine(articleTypeIdString + ")");
            mainQuery.AppendLine(GetEnabledParameterClause(enabledState));
            mainQuery.AppendLine(GetPublishedOnlyParameterClause(publishedOnlyState));
            mainQuery.AppendLine(GetFeaturedLevelParameterClause(featuredLevelString));

            mainQuery.AppendLine(" SELECT id, article_type_id, site_id, article_title, article_sub_title, article_summary,");
            mainQuery.AppendLine(" [enabled], modified, created,article_short_title, is_article_template,");
            mainQuery.AppendLine(" is_external, featured_identifier, thumbnail_image_code,external_url_id,");
            mainQuery.AppendLine(" date_published,start_date,end_date,published,article_template_id,");
            mainQuery.AppendLine(" open_new_window, flag1, flag2, flag3, flag4, search_content_modified, deleted, exclude_from_search");
            mainQuery.AppendLine(" FROM(");
            mainQuery.AppendLine(" SELECT id, article_type_id, site_id, article_title, article_sub_title, article_summary,");
            mainQuery.AppendLine(" [enabled], modified, created,article_short_title,is_article_template,");
            mainQuery.AppendLine(" is_external,featured_identifier, thumbnail_image_code,external_url_id,");
            mainQuery.AppendLine(" date_published,start_date,end_date,published,article_template_id, open_new_window, flag1, flag2, flag3, flag4, search_content_modified, deleted, exclude_from_search, row ");
            mainQuery.AppendLine(" FROM #Articles");
            mainQuery.AppendLine(" ) AS sorted_articles");
            // Both page bounds are included; for example, pageStart 1 and pageEnd 25 return 25
            // rows.
            mainQuery.AppendLine(" WHERE row BETWEEN " + pageStart + " AND " + pageEnd);
            mainQuery.AppendLine(" ORDER BY row");
            // The total counts every filtered article in #Articles, not just the returned page.
            mainQuery.AppendLine(" SELECT @totalCount = COUNT(id) FROM #Articles");

            return mainQuery.ToString();
        }

        private string ReplaceApostropheSymbol(string str)
        {
            // Doubles each single quote so the value stays inside its SQL string literal; a null
            // input is returned unchanged.
            if (str == null)
                return str;

            return str.Replace("'", "''");
        }

        private string GetCategoryHierarchy(ArticleListQueryParameter parameters)
        {
            // FirstOrDefault yields 0 for an empty list. CategoryIdList must be non-null even when
            // hierarchy sorting is off, because it is read before the flag check.
            string startCategoryId = parameters.CategoryIdList.FirstOrDefault().ToString(CultureInfo.InvariantCulture);

            StringBuilder mainQuery = new StringBuilder();

            if (parameters.SortByCategoryHierarchy)
            {
                // The recursive CTE walks category_to_category_branch upward over enabled
                // branches: level 1 holds the parents of the start category, level 2 their
                // parents, and so on. For example, start 30 with parent 20 and grandparent 10
                // gives (20,1) and (10,2); hidden categories are left out. This text opens the
                // batch, so the WITH needs no preceding semicolon.
                mainQuery.AppendLine("WITH category_hierarchy (category_id, sub_category_id, category_level) AS ( ");
                mainQuery.AppendLine(" SELECT category_id, sub_category_id, 1");
                mainQuery.AppendLine(" FROM category_to_category_branch");
                mainQuery.AppendLine(" WHERE sub_category_id = " + startCategoryId + " AND category_to_category_branch.enabled = '1'");
                mainQuery.AppendLine(" UNION ALL");
                mainQuery.AppendLine(" SELECT cb.category_id, cb.sub_category_id, category_level + 1");
                mainQuery.AppendLine(" FROM category_to_category_branch cb");
                mainQuery.AppendLine(" INNER JOIN category_hierarchy ch");
                mainQuery.AppendLine(" ON cb.sub_category_id = ch.category_id");
                mainQuery.AppendLine(" WHERE cb.enabled = '1')");
                mainQuery.AppendLine(" SELECT category.category_id AS id, category_hierarchy.category_level INTO #categoryHierarchy");
                mainQuery.AppendLine(" FROM category");
                mainQuery.AppendLine(" INNER JOIN category_hierarchy");
                mainQuery.AppendLine(" ON category.category_Id = category_hierarchy.category_Id");
                mainQuery.AppendLine(" WHERE category.hidden = 0");
                // The start category itself is added at level 0, which the depth ordering and the
                // manual-article condition rely on.
                mainQuery.AppendLine(" INSERT INTO #categoryHierarchy");
                mainQuery.AppendLine(" VALUES(" + startCategoryId + ", 0)");
            }

            return mainQuery.ToString();
        }

        private string GetDateParameterClause(string startDate, string endDate)
        {
            // A date clause is produced only when a start date is given. A null end date leaves
            // the range open. A given end date is extended by one day, so an end at midnight also
            // admits rows created during that whole day.
            string dateClause = string.Empty;
            if (!startDate.Equals(NullState))
            {
                dateClause = " AND ([article].created >= " + startDate + " AND (" + endDate + " IS NULL OR [article].created <= DATEADD(day, 1, " + endDate + " )))";
                return dateClause;
            }
            else return dateClause;
        }

        private string GetTitleParameterClause(string title)
        {
            // Matches titles that contain the quoted text anywhere. Any % or _ characters inside
            // the title act as LIKE wildcards.
            string titleClause = string.Empty;
            if (!title.Equals(NullState))
            {
                titleClause = " AND ([article].article_title LIKE '%'+" + title + " + '%')";
                return titleClause;
            }
            else return titleClause;
        }

        private string GetEnabledParameterClause(string enabled)
        {
            // Compares the enabled column with the bit literal 1 or 0 when a value was supplied.
            string enabledClause = string.Empty;
            if (!enabled.Equals(NullState))
            {
                enabledClause = " AND ([article].enabled = " + enabled + ")";
                return enabledClause;
            }
            else return enabledClause;
        }

        private string GetPublishedOnlyParameterClause(string publishedOnly)
        {
            // Any non-null publishedOnly, true or false, adds the same condition date_published <
            // GETDATE(); only null leaves it out.
            string publishedOnlyClause = string.Empty;
            if (!publishedOnly.Equals(NullState))
            {
                publishedOnlyClause = " AND ([article].date_published < GETDATE())";
                return publishedOnlyClause;
            }
            else return publishedOnlyClause;
        }

        private string GetFeaturedLevelParameterClause(string featuredLevel)
        {
            // Requires featured_identifier to equal the level exactly, unlike the bitmask test in
            // the list query.
            string featuredlevelClause = string.Empty;
            if (!featuredLevel.Equals(NullState))
            {
                featuredlevelClause = " AND ([article].featured_identifier = " + featuredLevel + ")";
                return featuredlevelClause;
            }
            else return featuredlevelClause;
        }

        private string GetAuthorParameterClause(string authorId)
        {
            // Returns an INNER JOIN to article_to_author for one author id, or an empty string
            // when no author was given.
            string authorClause = string.Empty;
            if (!authorId.Equals(NullState))
            {
                authorClause = " INNER JOIN [article_to_author] ON [article].[article_id] = [article_to_author].[article_id] AND [article_to_author].[author_id] = " + authorId;
                return authorClause;
            }
            else return authorClause;
        }

        private string GetSearchOptionTempTable(ArticleListQueryParameter parameter)
        {
            // Counts, for each article, how many of the selected search options it is linked to;
            // for example, options [3, 9] and an article linked to both give option_count 2. The
            // extra 0 keeps the IN list non-empty when SearchOptionIdList is empty. The list must
            // be non-null when the flag is set.
            string query = string.Empty;

            if (parameter.SortBySearchOptionCount)
            {
                List<int> searchOptionIds = new List<int>(parameter.SearchOptionIdList);
                searchOptionIds.Add(0);

                query = "SELECT content_type_id, content_id, count(associated_content_id) as option_count INTO #SearchOption " +
                    " FROM content_to_content " +
                    " WHERE content_type_id=" + GetContentTypeId(ContentType.Article) + " AND associated_content_type_id=" + GetContentTypeId(ContentType.SearchOption) +
                    " AND associated_content_id IN (" + GetDelimitedString(searchOptionIds) + ")\n" +
                    " GROUP BY content_type_id, content_id, associated_content_type_id\n";
            }

            return query;
        }

        private void SortBySearchOption(ArticleListQueryParameter parameters)
        {
            // With manual ids, only the manual branch's value is set, to article_id.
            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                _sortType = typeof(int).ToString();

                _sortBySelectManualArticles =
                    "article_id AS sortbyvalue, '" + _sortType + "' AS sortType,\n";
            }
            else
            {
                // Without manual ids, rows sort by option_count from #SearchOption, outer-joined
                // so articles without a count still appear. date_published is threaded through
                // every layer as a descending tie-break, so two articles with equal counts list
                // the more recently published first.
                _sortType = typeof(int).ToString();
                _sortBySelect = " #SearchOption.option_count AS sortbyvalue, '" + _sortType + "' AS sortType, ";
                _articleSearchOptionJoin = " LEFT OUTER JOIN #searchOption ON a.article_id = #SearchOption.content_id \n";
                _sortByCase = " WHEN (sorttype IS NOT NULL AND sorttype = 'System.Int32') THEN Cast(sortbyvalue AS int) ";
                _sortByColumn = "sortBy, ";
                _secondSortColumn = "date_published, ";
                _secondSortColumnForGrouping = ",date_published ";
                _secondSortColumnAndOrder = ",date_published desc ";
            }
        }

        private void SortByAssociateContentSortOrder(ArticleListQueryParameter parameters)
        {
            // The same unqualified sort_order expression is used for all three branches, resolved
            // from the tables joined into each branch.
            _sortType = typeof(int).ToString();
            string select = "sort_order AS sortbyvalue, '" + _sortType + "' AS sortType,\n";

            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                _sortBySelectManualArticles = select;
            }

            if (parameters.AuthorIds != null && parameters.AuthorIds.Count > 0)
            {
                _sortBySelectAuthorArticle = select;
            }

            _sortBySelect = select;
        }

        private string InitializeRandomization(ArticleListQueryParameter parameters,
            string groupByDataType, string groupByOrderSortedArticle, bool articleRequest)
        {
            // Declares a work table shaped like @sortedArticleIds but without the identity column.
            // Under hierarchy sorting for GetQuery it also gets depth and published_date.
            StringBuilder query = new StringBuilder();

            if (parameters.SortByCategoryHierarchy & articleRequest)
            {
                query.AppendLine("DECLARE @randomizedArticleIds TABLE ( article_id INT, groupBy " + groupByDataType + ", depth INT, published_date smalldatetime)");
            }
            else
            {
                query.AppendLine("DECLARE @randomizedArticleIds TABLE ( article_id INT, groupBy " + groupByDataType + " )");
            }

            // MaxNumberOfArticlesToRandomized takes precedence, and MaxNumberOfArticles is the
            // fallback. One of them must have a value, because reading .Value of an empty int?
            // throws.
            int? topArticleNumber = parameters.MaxNumberOfArticlesToRandomized;
            if (!topArticleNumber.HasValue)
                topArticleNumber = parameters.MaxNumberOfArticles;
            string maxArticleCount = "TOP(" + topArticleNumber.Value.ToString(CultureInfo.InvariantCulture) + ") ";

            string whereClause = string.Empty;

            // {0} is filled with the table prefix at each use. The clause leaves out manual
            // articles that RandomizedManualArticles has already inserted.
            if (parameters.ManualArticleIds != null && parameters.ManualArticleIds.Count > 0)
            {
                whereClause = "WHERE {0}article_id NOT IN (SELECT article_id FROM @sortedArticleIds)";
            }

            // this is to get all the manual articles regardless of the Max Number of Articles field
            RandomizedManualArticles(parameters, query, _contentToContentWhere,
                _contentToContentSettingJoin, _contentToContentSettingWhere);

            // Draws up to the TOP count of random articles together with their shallowest category
            // level, then copies the whole draw into @sortedArticleIds ordered by depth, below any
            // manual rows already stored at depth -1.
            if (parameters.SortByCategoryHierarchy & articleRequest)
            {
                query.AppendLine("INSERT INTO @randomizedArticleIds  SELECT " + maxArticleCount);
                query.AppendLine(" #articleIds.article_id, null as groupBy, min(ch.category_level) as [level], date_published ");
                query.AppendLine(" FROM content_to_content ctc ");
                query.AppendLine(" INNER JOIN #categoryHierarchy ch ");
                query.AppendLine(" ON ctc.associated_content_id = ch.id AND ctc.associated_content_type_id=1 ");
                query.AppendLine(" INNER JOIN #articleIds ON #articleIds.article_id = ctc.content_id AND ctc.content_type_id=4 ");
                query.AppendLine(" INNER JOIN article ON #articleIds.article_id = article.article_id");
                if (!string.IsNullOrEmpty(whereClause))
                {
                    query.AppendLine(string.Format(CultureInfo.InvariantCulture, whereClause, "#articleIds."));
                }

                // A non-negative RelevancyDistance caps the level, joined to the manual-id
                // exclusion with AND or starting the WHERE when there is none.
                if (parameters.RelevancyDistance >= 0)
                {
                    if (!string.IsNullOrEmpty(whereClause))
                    {
                        query.AppendLine(" AND ");
                    }
                    else
                    {
                        query.AppendLine(" WHERE ");
                    }

                    query.AppendLine(" ch.category_level <=" + parameters.RelevancyDistance);
                }

                query.AppendLine(" GROUP by #articleIds.article_id, date_published ");
                query.AppendLine(" ORDER BY newid() ");
                query.AppendLine("INSERT INTO @sortedArticleIds SELECT * FROM @randomizedArticleIds ");
                query.AppendLine(" ORDER BY depth \n");
            }
            else
            {
                // For example, with a count of 10, ten random ids that are not already manual rows
                // are drawn with groupBy 999. The same TOP(10) then copies them into
                // @sortedArticleIds ordered by group and MIN(sortBy). The draw picks which
                // articles appear, and the list's sort fixes their order.
                query.Append("INSERT INTO @randomizedArticleIds SELECT " + maxArticleCount + " article_id, 999 AS groupBy \n" +
                    " FROM #articleIds " + string.Format(CultureInfo.InvariantCulture, whereClause, string.Empty) + "\nORDER BY newid()\n");

                query.Append("INSERT INTO @sortedArticleIds SELECT " + maxArticleCount + " r.article_id, " +
                    " 999 AS groupBy \n FROM @randomizedArticleIds r INNER JOIN #articleIds a" +
                    " ON a.article_id = r.article_id \n GROUP BY r.article_id \n" +
                    "ORDER BY " + groupByOrderSortedArticle + " MIN(a.sortBy) " +
                    GetSortOrder(parameters.SortByOrder) + "\n");
            }

            return query.ToString();
        }

        private string InitializeContentRelevancy(ArticleListQueryParameter parameters, string groupByOrderSortedArticle,
            bool articleRequest, string groupBySelectSortedArticle)
        {
            // Non-random fill of @sortedArticleIds from #articleIds, limited by _maxArticle when
            // that is set.
            StringBuilder query = new StringBuilder();

            // Under hierarchy sorting, each article takes its lowest category level as depth. For
            // example, links to the start category (level 0) and one of its parents (level 1) give
            // 0. Ties on level go newest first.
            if (parameters.SortByCategoryHierarchy & articleRequest)
            {
                query.AppendLine("INSERT INTO @sortedArticleIds  SELECT " + _maxArticle +
                    " #articleIds.article_id, null as groupBy, min(ch.category_level) as [level], date_published " +
                    " FROM content_to_content ctc" +
                    " INNER JOIN #categoryHierarchy ch " +
                    " ON ctc.associated_content_id = ch.id AND ctc.associated_content_type_id=1" +
                    " INNER JOIN #articleIds ON #articleIds.article_id = ctc.content_id AND ctc.content_type_id=4 ");
                query.AppendLine(" INNER JOIN article ON #articleIds.article_id = article.article_id");

                if (parameters.RelevancyDistance >= 0)
                {
                    query.AppendLine(" WHERE ch.category_level <=" + parameters.RelevancyDistance);
                }

                query.AppendLine(" GROUP by #articleIds.article_id, date_published ");
                query.AppendLine(" ORDER BY [level] asc, date_published desc \n");
            }
            else
            {
                // Grouping by article_id collapses duplicate rows produced by multiple link
                // matches, and MIN(sortBy) keeps the best rank. For example, title sorting without
                // grouping gives INSERT INTO @sortedArticleIds SELECT article_id ,NULL AS groupBy
                // FROM #articleIds a GROUP BY article_id ORDER BY MIN(sortBy) ASC.
                query.Append("INSERT INTO @sortedArticleIds SELECT " +
                    _maxArticle +
                    " article_id " + groupBySelectSortedArticle +
                    " FROM #articleIds a \nGROUP BY article_id " +
                    _secondSortColumnForGrouping + " \nORDER BY " +
                    groupByOrderSortedArticle + " MIN(sortBy) " + GetSortOrder(parameters.SortByOrder) +
                    _secondSortColumnAndOrder + "\n");
            }

            return query.ToString();
        }

        private void InitializeContentToContentAndJoin(ArticleListQueryParameter parameters)
        {
            // Adds one content_to_content join per non-empty list, each under its own alias, so
            // the AND filter can require a link from every list.
            BuildContentToContentAndJoinString(parameters.CategoryIdList, "ctcc");
            BuildContentToContentAndJoinString(parameters.ProductIdList, "ctcp");
            BuildContentToContentAndJoinString(parameters.VendorIdList, "ctcv");
            BuildContentToContentAndJoinString(parameters.ArticleIdList, "ctca");
            BuildContentToContentAndJoinString(parameters.SearchOptionIdList, "ctco");
        }

        private void BuildContentToContentAndJoinString(List<int> contentIds, string tableAlias)
        {
            // Appends an INNER JOIN on the given alias to enabled article links of a.article_id; a
            // null or empty list adds nothing. The field is appended to, so several lists produce
            // several joins.
            if (contentIds != null && contentIds.Count > 0)
            {
                string joinString = " INNER JOIN content_to_content {0} ON a.article_id = {1}.content_id " +
                                    "AND {2}.enabled = 1 AND {3}.content_type_id=" +
                                       GetContentTypeId(ContentType.Article) + " \n";

                _contentToContentJoin += string.Format(CultureInfo.InvariantCulture, joinString, tableAlias, tableAlias, tableAlias, tableAlias);
            }
        }

        private string GetContentToContentAndFilterString(List<int> contentIds, string tableAlias, ContentType contentType)
        {
            // For example, ids [22] on ctcp give (ctcp.associated_content_id IN (22) AND
            // ctcp.associated_content_type_id =<Product>).
            return " (" + tableAlias + ".associated_content_id IN (" + GetDelimitedString(contentIds) +
                ") AND " + tableAlias + ".associated_content_type_id =" + GetContentTypeId(contentType) + ") ";
        }

        private void InitializeContentToContentAndFiltering(ArticleListQueryParameter parameters)
        {
            // Builds one test per non-empty list, each on that list's own alias, joined by AND.
            // For example, categories [10] and products [22] require a link to category 10 through
            // ctcc and a link to product 22 through ctcp. Under hierarchy sorting the category
            // test accepts any id in #categoryHierarchy.
            StringBuilder stringBuffer = new StringBuilder();
            stringBuffer.Append(" AND (");
            bool flag = false;
            if (parameters.CategoryIdList != null && parameters.CategoryIdList.Count > 0 && !parameters.SortByCategoryHierarchy)
            {
                stringBuffer.AppendLine(GetContentToContentAndFilterString(parameters.CategoryIdList, "ctcc", ContentType.Category));
                flag = true;
            }
            else if (parameters.CategoryIdList != null && parameters.CategoryIdList.Count > 0 && parameters.SortByCategoryHierarchy)
            {
                stringBuffer.AppendLine("(ctcc.associated_content_id IN (SELECT id FROM #categoryHierarchy");
                stringBuffer.AppendLine(") AND ctcc.associated_content_type_id =");
                stringBuffer.AppendLine(GetContentTypeId(ContentType.Category));
                stringBuffer.AppendLine(") ");
                flag = true;
            }

            if (parameters.ProductIdList != null && parameters.ProductIdList.Count > 0)
            {
                if (flag)
                    stringBuffer.Append("AND ");

                stringBuffer.AppendLine(GetContentToContentAndFilterString(parameters.ProductIdList, "ctcp", ContentType.Product));

                flag = true;
            }

            if (parameters.VendorIdList != null && parameters.VendorIdList.Count > 0)
            {
                if (flag)
                    stringBuffer.Append("AND ");

                stringBuffer.AppendLine(GetContentToContentAndFilterString(parameters.VendorIdList, "ctcv", ContentType.Vendor));

                flag = true;
            }

            if (parameters.ArticleIdList != null && parameters.ArticleIdList.Count > 0)
            {
                if (flag)
                    stringBuffer.Append("AND ");

                stringBuffer.AppendLine(GetContentToContentAndFilterString(parameters.ArticleIdList, "ctca", ContentType.Article));

                flag = true;
            }

            if (parameters.SearchOptionIdList != null && parameters.SearchOptionIdList.Count > 0)
            {
                if (flag) stringBuffer.Append("AND ");
                stringBuffer.AppendLine(GetContentToContentAndFilterString(parameters.SearchOptionIdList, "ctco", ContentType.SearchOption));

                flag = true;
            }

            stringBuffer.Append(")");

            _contentToContentWhere = stringBuffer.ToString();
        }

        private string GenerateCustomPropertyFilterIdQuery(ArticleListQueryParameter parameters)
        {
            // Produces "(3,8)" for ids [3, 8], or an empty string for an empty list. Callers put
            // it right after IN.
            StringBuilder customPropertyIdFilter = new StringBuilder();
            if (parameters.CustomFilterParameterId.Count > 0)
            {
                foreach (int id in parameters.CustomFilterParameterId)
                {
                    if (customPropertyIdFilter.Length == 0)
                        customPropertyIdFilter.Append("(" + id.ToString(CultureInfo.InvariantCulture));
                    else
                        customPropertyIdFilter.Append("," + id.ToString(CultureInfo.InvariantCulture));
                }

                customPropertyIdFilter.Append(")");
            }

            return customPropertyIdFilter.ToString();
        }

        private string GenerateCustomPropertyFilterValueQuery(ArticleListQueryParameter parameters)
        {
            // Produces " AND acp1.custom_property_value IN ('red','large')" followed by a newline,
            // with apostrophes doubled. For an empty value list it produces only the newline.
            StringBuilder customPropertyValueFilter = new StringBuilder();
            if (parameters.CustomFilterParameterValues.Count > 0)
            {
                foreach (string parameterValue in parameters.CustomFilterParameterValues)
                {
                    if (customPropertyValueFilter.Length == 0)
                        customPropertyValueFilter.Append(" AND acp1.custom_property_value IN ('" + ReplaceApostropheSymbol(parameterValue) + "'");
                    else
                        customPropertyValueFilter.Append("," + "'" + ReplaceApostropheSymbol(parameterValue) + "'");
                }

                customPropertyValueFilter.Append(")");
            }

            customPropertyValueFilter.Append("\n");
            return customPropertyValueFilter.ToString();
        }
        #endregion
    }
}

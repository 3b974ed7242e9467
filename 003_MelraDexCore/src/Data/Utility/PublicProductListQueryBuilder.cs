/*
 * Assembles one T-SQL batch, returned as a single string, that lists public products for a site.
 * The batch fills a temp table with ordered product ids, selects the matching product rows
 * (optionally one page) and assigns the total to @totalCount. BuildQuery calls the private
 * builders in a fixed order, and each one appends to the shared _queryBuilder. _sortBy is set
 * partway through and steers the sort column, the view-count join and the ORDER BY.
 */
using System.Text;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Utility
{
	public class PublicProductListQueryBuilder
	{
		/// <summary>
		/// Every builder appends to this buffer, so a second BuildQuery call on the same instance
		/// appends another full batch after the first.
		/// </summary>
		private StringBuilder _queryBuilder;
		private PublicProductListQueryParameter _parameter;
		private ProductSort _sortBy;

		public PublicProductListQueryBuilder(PublicProductListQueryParameter parameter)
		{
			_queryBuilder = new StringBuilder();
			_parameter = parameter;
		}

		public string BuildQuery()
		{
			// Step #0. Create the temp tables needed for query
			BuildTempProductTableCreation();
			BuildSubHomeTempTableCreationAndPopulation();

			// Step #1. Build the sort by option(s)
			PopulateSortByOption();

			// Step #2. Grab the initial list of top product ids into the temp table
			BuildTempProductTablePopulation();

			// Step #3. Build product select! 
			BuildPagedProductSelect();

			// Step #4. Build count select!
			BuildProductCountSelect();

			// Return our very crafty query
			return _queryBuilder.ToString();
		}

		#region Paged SQL Specific Methods

		private void BuildPagedProductSelect()
		{
			_queryBuilder.AppendLine();
			_queryBuilder.AppendLine("SELECT product.product_id AS id, site_id, parent_product_id, product_name,  \r\n" +
"[rank], has_image, catalog_number, [enabled], modified, created, product_type, [status], has_model, \r\n" +
"has_related, flag1, flag2, flag3, flag4, completeness, search_rank, search_content_modified, hidden, \r\n" +
"business_value, ignore_in_rapid, show_in_matrix, show_detail_page, default_rank, default_search_rank ");
			_queryBuilder.AppendLine("FROM product");
			_queryBuilder.AppendLine("	 INNER JOIN #product_ids");
			_queryBuilder.AppendLine("		 ON product.product_id = #product_ids.product_id");

			// Paging applies only when PagingEnabled is true; null or false returns every id.
			// BETWEEN is inclusive over identity ids that start at 1, so StartIndex 11 and
			// EndIndex 20 give ten rows.
			if (_parameter.PagingEnabled.HasValue && _parameter.PagingEnabled.Value)
			{
				_queryBuilder.AppendLine("WHERE #product_ids.id BETWEEN " + _parameter.StartIndex.ToString() + " AND " + _parameter.EndIndex.ToString());
			}

			_queryBuilder.AppendLine("ORDER BY #product_ids.id");
		}

		/// <summary>
		/// Counts the whole temp table rather than the page, so the total is every id collected,
		/// capped by the TOP limit.
		/// </summary>
		private void BuildProductCountSelect()
		{
			_queryBuilder.AppendLine();
			_queryBuilder.AppendLine("SELECT @totalCount = COUNT(*)");
			_queryBuilder.AppendLine("FROM #product_ids");
		}

		private void BuildTempProductTableCreation()
		{
			_queryBuilder.AppendLine("CREATE TABLE #product_ids (id int identity(1, 1), product_id  int);");
		}

		private void BuildSubHomeTempTableCreationAndPopulation()
		{
			// Only a positive SubHomeCategoryId creates #subhome_category. BuildSubHomeJoin tests
			// the same condition, so the table is joined only when it exists.
			if (_parameter.SubHomeCategoryId > 0)
			{
				_queryBuilder.AppendLine();
				_queryBuilder.AppendLine("CREATE TABLE #subhome_category (id int identity(1, 1), category_id int);");

				if (_parameter.CategoryTypeId == 4)
				{
					// The solution this subhome is off of is leaf, so jsut simply
					// add that to our fitler
					BuildLeafCategorySubHomeInsert();
				}
				else
				{
					// The solution this subhome is off of is NOT leaf, so drill down
					// to get all the categories children
					BuildChildCategorySubHomeInsert();
				}
			}
		}

		/// <summary>
		/// If the category is disabled, nothing is inserted, and the sub-home inner join then
		/// removes every product.
		/// </summary>
		private void BuildLeafCategorySubHomeInsert()
		{
			_queryBuilder.AppendLine();
			_queryBuilder.AppendLine("INSERT INTO #subhome_category");
			_queryBuilder.AppendLine("SELECT category_id ");
			_queryBuilder.AppendLine("FROM category ");
			_queryBuilder.AppendLine("WHERE category_id = " + _parameter.SubHomeCategoryId.ToString() + " AND [enabled] = 1");
		}

		private void BuildChildCategorySubHomeInsert()
		{
			_queryBuilder.AppendLine();
			// The leading semicolon terminates the previous statement, which T-SQL requires before
			// WITH. The recursive part walks enabled branches downward from the sub-home category,
			// within SQL Server's default limit of 100 recursion levels.
			_queryBuilder.AppendLine(";WITH category_hierarchy (category_id, sub_category_id) AS");
			_queryBuilder.AppendLine("(");
			_queryBuilder.AppendLine("SELECT category_id, sub_category_id");
			_queryBuilder.AppendLine("FROM category_to_category_branch");
			_queryBuilder.AppendLine("WHERE category_id = " + _parameter.SubHomeCategoryId.ToString());
			_queryBuilder.AppendLine("AND category_to_category_branch.enabled = 1");
			_queryBuilder.AppendLine("UNION ALL ");
			_queryBuilder.AppendLine("SELECT cb.category_id, cb.sub_category_id ");
			_queryBuilder.AppendLine("FROM category_to_category_branch cb");
			_queryBuilder.AppendLine("INNER JOIN category_hierarchy ch ");
			_queryBuilder.AppendLine("ON cb.category_id = ch.sub_category_id");
			_queryBuilder.AppendLine("WHERE cb.enabled = 1");
			_queryBuilder.AppendLine(")");
			_queryBuilder.AppendLine();
			_queryBuilder.AppendLine("INSERT INTO #subhome_category");
			_queryBuilder.AppendLine("SELECT DISTINCT cat.category_id");
			_queryBuilder.AppendLine("FROM category cat");
			_queryBuilder.AppendLine("	 INNER JOIN category_hierarchy cat_hier");
			_queryBuilder.AppendLine("		 ON cat.category_id = cat_hier.sub_category_id");
			_queryBuilder.AppendLine("WHERE cat.enabled = 1");
		}

		private void PopulateSortByOption()
		{
			// Resets to None so a non-positive SortByFieldId means no sort. A positive value is
			// cast straight to ProductSort, so a value with no case below gets no sort column and
			// no ORDER BY.
			_sortBy = ProductSort.None;

			if (_parameter.SortByFieldId > 0)
			{
				_sortBy = (ProductSort)_parameter.SortByFieldId;
			}
		}

		private void BuildTempProductTablePopulation()
		{
			_queryBuilder.AppendLine();
			_queryBuilder.AppendLine("INSERT INTO #product_ids (product_id)");
			_queryBuilder.AppendLine("SELECT product_id");
			_queryBuilder.AppendLine("FROM");
			_queryBuilder.AppendLine("(");
			BuildProductIdSelect();
			_queryBuilder.AppendLine(") temp_product_ids");
		}

		private void BuildProductIdSelect()
		{
			// MaxNumberOfProducts of 0 or less keeps TOP (100), while 250 gives TOP (250).
			int maxNumberOfProductIds = 100;

			if (_parameter.MaxNumberOfProducts > 0)
			{
				maxNumberOfProductIds = _parameter.MaxNumberOfProducts;
			}

			_queryBuilder.AppendLine("SELECT DISTINCT TOP (" + maxNumberOfProductIds.ToString() + ") p.product_id");

			// SELECT DISTINCT needs each ORDER BY expression in its select list, so the column
			// added here must match the one BuildOrderBy sorts on.
			BuildOrderBySelect();

			_queryBuilder.AppendLine("FROM product AS p");
			_queryBuilder.AppendLine("	 INNER JOIN product_to_vendor AS pv");
			_queryBuilder.AppendLine("		 ON p.product_id = pv.product_id");
			_queryBuilder.AppendLine("	 INNER JOIN vendor AS v");
			_queryBuilder.AppendLine("		 ON pv.vendor_id = v.vendor_id");

			BuildFilterSpecificJoins();

			BuildPageViewSummaryJoin();

			_queryBuilder.AppendLine("WHERE ");
			_queryBuilder.AppendLine("	 p.site_id = " + _parameter.SiteId.ToString());
			_queryBuilder.AppendLine("	 AND p.enabled = 1");
			_queryBuilder.AppendLine("	 AND v.enabled = 1");
			_queryBuilder.AppendLine("	 AND p.product_type <> 3");
			BuildFilterSpecificWhere();

			BuildLocalizationWhere();

			BuildOrderBy();
		}

		private void BuildOrderBySelect()
		{
			if (_parameter.SortByFieldId > 0)
			{
				switch (_sortBy)
				{
					case ProductSort.DateCreated:
						_queryBuilder.AppendLine(", p.created");
						break;
					case ProductSort.NumberOfViewsAll:
					case ProductSort.NumberOfViewsForWeek:
						_queryBuilder.AppendLine(", s.[views]");
						break;
				}
			}
			else if (!string.IsNullOrWhiteSpace(_parameter.ManualProductIds))
			{
				_queryBuilder.AppendLine(", ids.id");
			}
		}

		private void BuildFilterSpecificJoins()
		{
			// Only the first non-blank source applies, in this order: manual categories, manual
			// products, auto categories, auto vendors, then the sub-home category alone. The
			// category branches add product_to_category first because the split and sub-home joins
			// read pc.category_id.
			if (!string.IsNullOrWhiteSpace(_parameter.ManualCategoryIds))
			{
				BuildProductToCategoryJoin();
				BuildGlobalSplitCategoryJoin(_parameter.ManualCategoryIds);
				BuildSubHomeJoin();
			}
			else if (!string.IsNullOrWhiteSpace(_parameter.ManualProductIds))
			{
				BuildGlobalSplitProductJoin(_parameter.ManualProductIds);
			}
			else if (!string.IsNullOrWhiteSpace(_parameter.AutoCategoryIds))
			{
				BuildProductToCategoryJoin();
				BuildGlobalSplitCategoryJoin(_parameter.AutoCategoryIds);
				BuildSubHomeJoin();
			}
			else if (!string.IsNullOrWhiteSpace(_parameter.AutoVendorIds))
			{
				BuildGlobalSplitVendorJoin(_parameter.AutoVendorIds);
			}
			else if (_parameter.SubHomeCategoryId > 0)
			{
				BuildProductToCategoryJoin();
				BuildSubHomeJoin();
			}
		}

		private void BuildProductToCategoryJoin()
		{
			_queryBuilder.AppendLine("	 INNER JOIN product_to_category AS pc");
			_queryBuilder.AppendLine("		 ON p.product_id = pc.product_id");
		}

		private void BuildGlobalSplitCategoryJoin(string categoryIds)
		{
			// The pipe-delimited list goes in as a quoted literal, so "12|34" becomes
			// global_Split('12|34', '|'), joined on its value column.
			_queryBuilder.AppendLine("	 INNER JOIN global_Split('" + EscapeSqlLiteral(categoryIds) + "', '" + "|" + "') AS ids");
			_queryBuilder.AppendLine("		 ON pc.category_id = ids.[value]");
		}

		private void BuildGlobalSplitProductJoin(string productIds)
		{
			_queryBuilder.AppendLine("	 INNER JOIN global_Split('" + EscapeSqlLiteral(productIds) + "', '" + "|" + "') AS ids");
			_queryBuilder.AppendLine("		 ON p.product_id = ids.[value]");
		}

		private void BuildGlobalSplitVendorJoin(string vendorIds)
		{
			_queryBuilder.AppendLine("	 INNER JOIN global_Split('" + EscapeSqlLiteral(vendorIds) + "', '" + "|" + "') AS ids");
			_queryBuilder.AppendLine("		 ON v.vendor_id = ids.[value]");
		}

		private static string EscapeSqlLiteral(string value)
		{
			// Doubles single quotes so the value stays inside its quoted literal: O'Neil becomes
			// O''Neil. A null value would throw, which is why callers test for blank input first.
			return value.Replace("'", "''");
		}

		private void BuildSubHomeJoin()
		{
			if (_parameter.SubHomeCategoryId > 0)
			{
				_queryBuilder.AppendLine("	 INNER JOIN #subhome_category AS sc");
				_queryBuilder.AppendLine("		 ON pc.category_id = sc.category_id");
			}
		}

		/// <summary>
		/// Only the two view-count sorts join content_page_view_summary. Because this is an inner
		/// join, products with no summary row of that type drop out of the result.
		/// </summary>
		private void BuildPageViewSummaryJoin()
		{
			switch (_sortBy)
			{
				case ProductSort.NumberOfViewsForWeek:
					BuildPageViewSummaryJoin(ContentPageViewSummaryType.Weekly);
					break;
				case ProductSort.NumberOfViewsAll:
					BuildPageViewSummaryJoin(ContentPageViewSummaryType.AllTime);
					break;
				default:
					break;
			}
		}

		private void BuildPageViewSummaryJoin(ContentPageViewSummaryType contentPageViewSummaryType)
		{
			_queryBuilder.AppendLine("	 INNER JOIN content_page_view_summary s ");
			_queryBuilder.AppendLine("		 ON s.summary_type_id = " + (int)contentPageViewSummaryType +
									 " AND s.content_type_id = " + 2 + " AND s.content_id = p.product_id");
		}

		private void BuildFilterSpecificWhere()
		{
			if (!string.IsNullOrWhiteSpace(_parameter.ManualRanks))
			{
				// Need to explode at | then put to string
				string[] ranks = _parameter.ManualRanks.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				// Splitting "A|B||C" drops the empty entry, and each part is escaped and quoted,
				// giving p.[rank] IN ('A','B','C').
				for (int index = 0; index < ranks.Length; index++)
				{
					ranks[index] = "'" + EscapeSqlLiteral(ranks[index]) + "'";
				}
				_queryBuilder.AppendLine("	 AND (p.[rank] IN (" + string.Join(",", ranks) + "))");
			}
		}

		/// <summary>
		/// A product passes if any of its four flag columns shares at least one bit with its mask.
		/// For example, Flag1 5 and p.flag1 4 give 4 &amp; 5 = 4, so the product passes. If all
		/// four masks are 0, no product passes.
		/// </summary>
		private void BuildLocalizationWhere()
		{
			_queryBuilder.AppendLine(" AND ");
			_queryBuilder.AppendLine("( ");
			_queryBuilder.AppendLine("(p.flag1 & CAST(" + _parameter.Flag1.ToString() + " AS bigint) > 0)");
			_queryBuilder.AppendLine(" OR ");
			_queryBuilder.AppendLine("(p.flag2 & CAST(" + _parameter.Flag2.ToString() + " AS bigint) > 0)");
			_queryBuilder.AppendLine("OR ");
			_queryBuilder.AppendLine("(p.flag3 & CAST(" + _parameter.Flag3.ToString() + " AS bigint) > 0)");
			_queryBuilder.AppendLine(" OR ");
			_queryBuilder.AppendLine("(p.flag4 & CAST(" + _parameter.Flag4.ToString() + " AS bigint) > 0)");
			_queryBuilder.AppendLine(") ");
		}

		/// <summary>
		/// Mirrors BuildOrderBySelect. A recognised sort orders by date or views descending. With
		/// no sort field, manual product ids order by the split function's id column, and anything
		/// else falls back to ascending product id.
		/// </summary>
		private void BuildOrderBy()
		{
			if (_parameter.SortByFieldId > 0)
			{
				switch (_sortBy)
				{
					case ProductSort.DateCreated:
						_queryBuilder.AppendLine("ORDER BY p.created DESC");
						break;
					case ProductSort.NumberOfViewsAll:
					case ProductSort.NumberOfViewsForWeek:
						_queryBuilder.AppendLine("ORDER BY s.[views] DESC");
						break;
				}
			}
			else if (string.IsNullOrWhiteSpace(_parameter.ManualProductIds))
			{
				// Order by product id here
				_queryBuilder.AppendLine("ORDER BY p.product_id ASC");
			}
			else
			{
				// Order by the IDS from manual products here
				_queryBuilder.AppendLine("ORDER BY ids.id ASC");
			}
		}

		#endregion
	}
}

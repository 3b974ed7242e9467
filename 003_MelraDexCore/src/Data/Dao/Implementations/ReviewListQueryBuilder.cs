/*
 * Builds SQL text for a paged list of review article ids and for their total count, from a
 * ReviewListQueryParameter and its ModuleSettings strings. Each public Build method resets the
 * shared StringBuilder, and private steps then append fragments in a fixed order. The article
 * subquery joins review types and content links, then adds a WHERE that filters by site, excluded
 * articles, product or vendor links and country flags. BuildInnerJoinWithContentToContent stores
 * the product and vendor conditions in fields that BuildWhereClauseForIn reads, so the join step
 * must run first. Settings that must be numbers are reparsed as integers before entering the text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class ReviewListQueryBuilder
	{
		StringBuilder _queryBuilder;
		string _productContentToContentQuery;
		string _vendorContentToContentQuery;
		ReviewListQueryParameter _parameter;

		public ReviewListQueryBuilder(ReviewListQueryParameter parameter)
		{
			_queryBuilder = new StringBuilder();
			_parameter = parameter;
		}

		/// <summary>
		/// Selects ranked rows whose row_index lies between StartIndex and EndIndex, inclusive.
		/// ROW_NUMBER counts from 1 by newest date_published, so StartIndex 11 and EndIndex 20
		/// return the second page of ten.
		/// </summary>
		public string BuildPagedReviewListQuery()
		{
			_queryBuilder = new StringBuilder();
			BuildPagedSelect();
			return _queryBuilder.ToString();
		}

		public string BuildPagedReviewCountQuery()
		{
			_queryBuilder = new StringBuilder();
			BuildCount();
			return _queryBuilder.ToString();
		}

		private void BuildPagedSelect()
		{
			_queryBuilder.AppendLine("SELECT [id] ");
			_queryBuilder.AppendLine("FROM ( ");
			BuildSelect();
			_queryBuilder.AppendLine(" ) review_list ");
			BuildPagedWhere();
			BuildPagedOrder();
		}

		private void BuildSelect()
		{
			BuildArticleIdAndRowNumberSelect();
			BuildFromClause();
			BuildWhereClause();
		}

		private void BuildArticleIdAndRowNumberSelect()
		{
			// Indexing ModuleSettings throws KeyNotFoundException when a key is absent, so
			// ReviewListMaxNumber must be present, even if empty to mean no cap. A value that does
			// not parse becomes TOP(0).
			if (!string.IsNullOrEmpty(_parameter.ModuleSettings["ReviewListMaxNumber"]))
			{
				_queryBuilder.AppendLine("SELECT TOP(" + ToSqlInteger(_parameter.ModuleSettings["ReviewListMaxNumber"]) + ") article_id as Id, ROW_NUMBER() OVER (ORDER BY [date_published] DESC) AS [row_index] ");
			}
			else
			{
				_queryBuilder.AppendLine("	SELECT article_id as Id, ROW_NUMBER() OVER (ORDER BY [date_published] DESC) AS [row_index] ");
			}
		}

		private void BuildFromClause()
		{
			_queryBuilder.AppendLine("	FROM article ");
		}

		private void BuildInnerJoinWithReviewType()
		{
			_queryBuilder.AppendLine(@"				INNER JOIN article_type_template att
					ON att.article_type_id = a.article_type_id
				INNER JOIN [review_type] rt
				ON rt.[article_type_template_id] = att.[article_type_template_id] ");
			
			// The review type filter is appended as an extra AND on the review_type join
			// condition, so it must directly follow that ON clause.
			if (!string.IsNullOrEmpty(_parameter.ModuleSettings["ReviewListFilterByReviewType"]))
			{
				_queryBuilder.AppendLine("AND rt.[review_type_id] IN (" + ToSqlIntegerList(_parameter.ModuleSettings["ReviewListFilterByReviewType"]) + ") ");
			}
			_queryBuilder.AppendLine(@"				INNER JOIN [article_type] at
				ON at.[article_type_id] = a.[article_type_id] AND at.[enabled] = 1 ");
		}

		/// <summary>
		/// Decides how articles link to products or vendors. When neither filter setting is on, it
		/// only requires a link to some product. With a CategoryId and no product ids, it joins
		/// through product, category, vendor and their mapping tables and filters on the category.
		/// </summary>
		private void BuildInnerJoinWithContentToContent()
		{
			string productStatus = "AND prd.[enabled] = 1";
			// The flags compare with the exact string "True", so "true" or "1" leave the filter
			// off.
			bool isContentMappedToProducts =_parameter.ModuleSettings["ReviewListFilterByProduct"] == "True";
			bool isContentMappedToVendors = _parameter.ModuleSettings["ReviewListFilterByVendor"] == "True";
            
            string showReviewsForDisabledProducts = string.Empty;
            // TryGetValue makes this key optional, unlike the other settings. Clearing
            // productStatus affects only the category join below.
            if (_parameter.ModuleSettings.TryGetValue("ShowReviewsForDisabledProducts", out showReviewsForDisabledProducts) && showReviewsForDisabledProducts == "True")
            {
                productStatus = string.Empty;
            }

			if (isContentMappedToVendors || isContentMappedToProducts)
			{
				string baseContentToContentQueryString = @" INNER JOIN content_to_content ctc 
						ON a.article_id = ctc.content_id AND ctc.enabled = 1 AND ctc.content_type_id= {0}";
				_queryBuilder.Append(string.Format(CultureInfo.InvariantCulture, baseContentToContentQueryString,(int)ContentType.Article));
				
				if (isContentMappedToVendors)
				{
					// An empty or null vendor list yields "0", which means no vendor condition,
					// not a match on id 0.
					string vendorIds = (_parameter.VendorIdList != null && _parameter.VendorIdList.Count > 0) ? StringHelper.GetCommaSeparatedString<int>(_parameter.VendorIdList) : "0";
					if (vendorIds != "0")
					{
					    _vendorContentToContentQuery = string.Format(
							CultureInfo.InvariantCulture, " (ctc.associated_content_id IN ({0}) AND ctc.associated_content_type_id = {1})", 
							vendorIds, (int)ContentType.Vendor);
					}
				}

				if (isContentMappedToProducts)
				{
					// Explicit product ids win over a category: if any are given, the else branch
					// runs even when CategoryId is set.
					if (_parameter.CategoryId != null && _parameter.ProductIdList.Count == 0)
					{
						string joinWithProductString = @" INNER JOIN product_to_category ptc 
								ON ctc.associated_content_id = ptc.product_id AND ctc.associated_content_type_id = {0} AND ptc.[enabled] = 1
							INNER JOIN product prd
								ON ptc.product_id = prd.product_id {1}
							INNER JOIN product_to_vendor ptv
								ON ptv.product_id = prd.product_id AND ptv.[enabled] = 1 
							INNER JOIN vendor v
								ON v.vendor_id = ptv.vendor_id AND v.[enabled] = 1";
						_queryBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, joinWithProductString, (int)ContentType.Product, productStatus));
						_productContentToContentQuery = string.Format(CultureInfo.InvariantCulture, " ptc.category_id = {0}", _parameter.CategoryId.Value);
					}
					else
					{
						string productIds = (_parameter.ProductIdList != null && _parameter.ProductIdList.Count > 0) ? StringHelper.GetCommaSeparatedString<int>(_parameter.ProductIdList) : "0";
						if (productIds != "0")
						{
							_productContentToContentQuery = string.Format(
								CultureInfo.InvariantCulture, " (ctc.associated_content_id IN ({0}) AND ctc.associated_content_type_id = {1})",
								productIds, (int)ContentType.Product);
						}
					}
				}
			}
			else
			{
				_queryBuilder.Append(" INNER JOIN content_to_content ctc " +
									 "	ON a.article_id = ctc.content_id AND ctc.enabled = 1 " +
									 "	AND ctc.content_type_id= " + ((int)ContentType.Article).ToString() + " AND ");
				_queryBuilder.Append("	ctc.associated_content_type_id = " + ((int)ContentType.Product).ToString() + " ");
			}
		}

		private void BuildWhereClause()
		{
			_queryBuilder.AppendLine("	WHERE article_id IN ( ");
			BuildInClause();
			_queryBuilder.AppendLine(") ");
		}

		private void BuildInClause()
		{
			_queryBuilder.AppendLine(@"			SELECT a.[article_id]
			FROM [article] a ");
			BuildInnerJoinWithReviewType();
			BuildInnerJoinWithContentToContent();
			BuildWhereClauseForIn();
		}

		/// <summary>
		/// Product only gives AND (product), vendor only gives AND vendor, and both give AND
		/// (product OR vendor). The parenthesis opened in the product branch is closed below.
		/// </summary>
		private void BuildWhereClauseForIn()
		{
			bool isAndRequiredForVendorQuery = false;
			_queryBuilder.AppendLine(" WHERE a.[enabled] = 1 AND rt.[enabled] = 1 AND rt.[site_id] = " + _parameter.SiteId.ToString());
			if ((_parameter.ArticleIdList != null) && (_parameter.ArticleIdList.Count > 0)) 
			{
				_queryBuilder.AppendLine(" AND a.[article_id] NOT IN (" + StringHelper.GetCommaSeparatedString<int>(_parameter.ArticleIdList) + ") ");
			}
			if (!string.IsNullOrEmpty(_productContentToContentQuery))
			{
				_queryBuilder.AppendLine(" AND (" + _productContentToContentQuery);
				isAndRequiredForVendorQuery = true;
			}

			if(!string.IsNullOrEmpty(_vendorContentToContentQuery))
			{
				// Product and vendor conditions are joined with OR so a review matches either;
				// the pair is grouped in parentheses so the surrounding AND terms apply to both.
				_queryBuilder.AppendLine(((isAndRequiredForVendorQuery) ? " OR" : " AND") + _vendorContentToContentQuery);
			}
			if (isAndRequiredForVendorQuery)
			{
				_queryBuilder.AppendLine(") ");
			}
			BuildWhereClauseForFlags();
		}

		private void BuildWhereClauseForFlags()
		{
			// Applies by default, because the parameter constructor sets a non-null GeoLocation.
			// An article passes if any of its four flag columns shares a set bit with the matching
			// country mask.
			if (_parameter.GeoLocation != null)
			{
				_queryBuilder.AppendLine(" AND ((a.flag1 & CAST(" + _parameter.GeoLocation.CountryFlag1.ToString() + " AS bigint) > 0) OR " +
					"(a.flag2 & CAST(" + _parameter.GeoLocation.CountryFlag2.ToString() + " AS bigint) > 0) OR " +
					"(a.flag3 & CAST(" + _parameter.GeoLocation.CountryFlag3.ToString() + " AS bigint) > 0) OR " +
					"(a.flag4 & CAST(" + _parameter.GeoLocation.CountryFlag4.ToString() + " AS bigint) > 0)) ");
			}
		}
		
		private void BuildPagedWhere()
		{
			_queryBuilder.AppendLine("WHERE [row_index] BETWEEN " + _parameter.StartIndex.ToString() + " AND " + _parameter.EndIndex.ToString() + " ");
		}

		private void BuildPagedOrder()
		{
			_queryBuilder.AppendLine("ORDER BY row_index ");
		}

		private void BuildCount()
		{
			if (!string.IsNullOrEmpty(_parameter.ModuleSettings["ReviewListMaxNumber"]))
			{
				_queryBuilder.AppendLine("DECLARE @maxCount int ");
				_queryBuilder.AppendLine("SET @maxCount = " + ToSqlInteger(_parameter.ModuleSettings["ReviewListMaxNumber"]));
				_queryBuilder.AppendLine(" SELECT @totalCount = COUNT(*)");
				BuildFromClause();
				BuildWhereClause();
				_queryBuilder.AppendLine("IF @totalCount > @maxCount");
				_queryBuilder.AppendLine("BEGIN");
					_queryBuilder.AppendLine("SET @totalCount = @maxCount");
				_queryBuilder.AppendLine("END");
			}
			else
			{
				_queryBuilder.AppendLine("SELECT @totalCount = COUNT(*)");
				BuildFromClause();
				BuildWhereClause();
			}
		}

		public string BuildReviewIdProductListQuery()
		{
			_queryBuilder = new StringBuilder();
			_queryBuilder.AppendLine("SELECT [id], [associated_content_type_id], [associated_content_id] ");
			_queryBuilder.AppendLine("FROM ( ");
			BuildReviewIdProductListSelect();
			_queryBuilder.AppendLine(" ) review_list ");
			_queryBuilder.AppendLine("SELECT @totalCount = COUNT(*) ");
			_queryBuilder.AppendLine("FROM ( ");
			BuildReviewIdProductListSelect();
			_queryBuilder.AppendLine(" ) review_list ");
			return _queryBuilder.ToString();
		}

		private void BuildReviewIdProductListSelect()
		{
			_queryBuilder.AppendLine(@"			SELECT a.[article_id] AS [id], ctc.associated_content_type_id, ctc.associated_content_id
			FROM [article] a ");
			BuildInnerJoinWithReviewType();
			BuildInnerJoinWithContentToContent();
			BuildWhereClauseForIn();
		}

		/// <summary>
		/// Any value that fails to parse, including one past int range, becomes "0".
		/// </summary>
		private static string ToSqlInteger(string value)
		{
			int number;
			return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number.ToString(CultureInfo.InvariantCulture) : "0";
		}

		/// <summary>
		/// Keeps only the items that parse, and surrounding spaces are allowed: "2, x,5" becomes
		/// "2,5". If no item is valid the result is "0", so the IN list is never empty.
		/// </summary>
		private static string ToSqlIntegerList(string value)
		{
			List<string> numbers = new List<string>();
			foreach (string item in value.Split(','))
			{
				int number;
				if (int.TryParse(item, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
				{
					numbers.Add(number.ToString(CultureInfo.InvariantCulture));
				}
			}
			return numbers.Count > 0 ? string.Join(",", numbers) : "0";
		}
	}
}

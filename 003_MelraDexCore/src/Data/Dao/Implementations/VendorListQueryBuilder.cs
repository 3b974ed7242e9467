/*
 * Builds a T-SQL batch that returns one page of vendors for a site, then stores the unpaged match
 * count in @totalCount. Each public method clears the shared StringBuilder and appends an outer
 * select that filters on a ROW_NUMBER column. Inside it sits an inner select that applies the
 * caller's filters and computes that row number, and a separate count statement with the same
 * filters follows. The product-count variant adds a pivot of per-rank product counts and an
 * optional live total. Filter values other than the vendor name are written into the SQL text,
 * while the name is referenced as @param1, which the executing command has to bind.
 */
using System;
using System.Text;
using System.Globalization;
using Newtonsoft.Json;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class VendorListQueryBuilder
	{
		/// <summary>
		/// Reused by every build; each public method empties it first, so a second call returns a
		/// fresh batch instead of appending to the previous one.
		/// </summary>
		private StringBuilder _queryBuilder;
		/// <summary>
		/// Read by every private step, so changing its properties between calls changes the next
		/// query built.
		/// </summary>
		private VendorListQueryParameter _parameter;
		public VendorListQueryBuilder(VendorListQueryParameter parameter)
		{
			_queryBuilder = new StringBuilder();
			_parameter = parameter;
		}

		public string BuildQueryWithProductCount()
		{
			_queryBuilder.Remove(0, _queryBuilder.Length);
			BuildPagedSelectWithProductCount();
			BuildCount();
			return _queryBuilder.ToString();
		}

		/// <summary>
		/// Same two-statement batch, but the inner select reads only the vendor table and has no
		/// pivot or totals.
		/// </summary>
		public string BuildQuery()
		{
			_queryBuilder.Remove(0, _queryBuilder.Length);
			BuildPagedSelect();
			BuildCount();
			return _queryBuilder.ToString();
		}

		#region	Private Methods

		private void BuildPagedSelectWithProductCount()
		{
			// These names must exist in the inner select; minimized, standard, featured and
			// featured_plus are the aliases given to the pivot columns in
			// BuildColumnSelectWithProductCount, and row itself is not returned.
			_queryBuilder.AppendLine("SELECT id, site_id, vendor_name, rank, has_image, enabled, modified, \r\ncreated, parent_vendor_id, vendor_keywords, minimized, standard, featured, featured_plus, live_total, internal_name, description ");
			_queryBuilder.AppendLine("FROM (");
			// ROW_NUMBER cannot be filtered in the WHERE of the select that computes it, so the
			// inner select is wrapped as derived table paged_vendor before BuildPagedWhere filters
			// on row.
			BuildSelectWithProductCount();
			_queryBuilder.AppendLine(" ) paged_vendor");
			BuildPagedWhere();
			BuildPagedOrder();
		}

		private void BuildPagedSelect()
		{
			_queryBuilder.AppendLine("SELECT id, site_id, vendor_name , rank, has_image, enabled, modified, \r\ncreated, parent_vendor_id, vendor_keywords, internal_name, description ");
			_queryBuilder.AppendLine("FROM (");
			BuildSelect();
			_queryBuilder.AppendLine(" ) paged_vendor");
			BuildPagedWhere();
			BuildPagedOrder();
		}

		private void BuildSelectWithProductCount()
		{
			BuildColumnSelectWithProductCount();
			BuildVendorSelectWithProductCount();
		}

		private void BuildSelect()
		{
			BuildColumnSelect();
			BuildVendorSelect();
		}

		private void BuildCount()
		{
			_queryBuilder.AppendLine();
			_queryBuilder.AppendLine("SELECT @totalCount = COUNT(*) FROM vendor WHERE site_id = " + _parameter.SiteId.ToString(CultureInfo.InvariantCulture));

			// Only a non-empty name adds the LIKE; @param1 is wrapped in % on both sides, so "bo"
			// matches "Abbott".
			if (!string.IsNullOrEmpty(_parameter.VendorName))
			{
				_queryBuilder.AppendLine(" AND vendor.vendor_name LIKE '%' + @param1 + '%'");
			}
			// 1 keeps vendors without a parent, 2 keeps vendors with one, and any other value,
			// including the default 0, adds no condition.
			if (_parameter.VendorType == 1)
			{
				_queryBuilder.AppendLine(" AND vendor.parent_vendor_id IS NULL");
			}
			else if (_parameter.VendorType == 2)
			{
				_queryBuilder.AppendLine(" AND vendor.parent_vendor_id IS NOT NULL");
			}
			// Null leaves enabled and disabled vendors both in; true or false adds an equality
			// test on the enabled column.
			if (_parameter.Enabled != null)
			{
				if (_parameter.Enabled.Value)
				{
					_queryBuilder.AppendLine(" AND vendor.enabled = 1");
				}
				else
				{
					_queryBuilder.AppendLine(" AND vendor.enabled = 0");
				}
			}
			if (_parameter.VendorId != null)
			{
				_queryBuilder.AppendLine(" AND vendor.vendor_id = " + _parameter.VendorId.Value.ToString(CultureInfo.InvariantCulture));
			}

			if (!string.IsNullOrEmpty(_parameter.AdminUserIds))
			{
				string vidCount = string.Empty;
				// With a comma present, the link rows are grouped by vendor and only vendors with
				// exactly two matching rows remain: for "5,7", a vendor linked to users 5 and 7
				// qualifies, while one linked only to 5 does not. A single id such as "5" needs
				// one link row.
				if (_parameter.AdminUserIds.Contains(","))
				{
					vidCount = "GROUP BY vendor_id HAVING COUNT(*) = 2";
				}

				// Single quotes in the list are doubled before it is embedded in the string
				// literal handed to Global_Split.
				_queryBuilder.AppendLine(" AND vendor.vendor_id IN (SELECT vendor_id FROM admin_user_to_vendor where [user_id] IN (SELECT [value] FROM Global_Split('" + _parameter.AdminUserIds.Replace("'", "''") + "', ','))" + vidCount + ")");
			}
		}

		private void BuildColumnSelectWithProductCount()
		{
			_queryBuilder.Append("SELECT ");
			#region Sort Order
			// The window ORDER BY uses the pivot's bracketed names [1] to [4] because the aliases
			// minimized and the rest are defined in this same select list and are not visible to
			// it.
			_queryBuilder.Append("ROW_NUMBER() OVER (ORDER BY ");
			// SortColumn must not be null; it is lowered with the invariant culture so "Name" and
			// "NAME" both match, and any unknown value, including the empty default, sorts by id.
			switch (_parameter.SortColumn.ToLower(CultureInfo.InvariantCulture))
			{
				case "name":
					_queryBuilder.Append("vendor_name ");
					break;
				case "rank":
					_queryBuilder.Append("rank ");
					break;
				// "fp", "f", "s" and "m" sort by the counts for product_rank 4, 3, 2 and 1, "t" by
				// total and "tlp" by live_total.
				case "fp":
					_queryBuilder.Append("[4] ");
					break;
				case "f":
					_queryBuilder.Append("[3] ");
					break;
				case "s":
					_queryBuilder.Append("[2] ");
					break;
				case "m":
					_queryBuilder.Append("[1] ");
					break;
				case "t":
					_queryBuilder.Append("total ");
					break;
				case "tlp":
					_queryBuilder.Append("live_total ");
					break;
				case "enabled":
					_queryBuilder.Append("enabled ");
					break;
				default:
					_queryBuilder.Append("id ");
					break;
			}
			// Only "desc" in any casing sorts descending; null, empty or any other text sorts
			// ascending.
			if (!string.IsNullOrEmpty(_parameter.SortOrder) && _parameter.SortOrder.ToLower(CultureInfo.InvariantCulture) == "desc")
			{
				_queryBuilder.Append("DESC ");
			}
			else
			{
				_queryBuilder.Append("ASC ");
			}
			_queryBuilder.Append(") AS row, ");
			#endregion
			_queryBuilder.AppendLine("id, site_id, vendor_name, rank, has_image, enabled, modified, \r\ncreated, parent_vendor_id, vendor_keywords, [1] minimized, [2] standard, [3] featured, [4] featured_plus, live_total, internal_name, description ");
		}

		private void BuildColumnSelect()
		{
			_queryBuilder.Append("SELECT ");
			#region Sort Order
			_queryBuilder.Append("ROW_NUMBER() OVER (ORDER BY ");
			// Here the fallback is vendor_name, so the empty default orders by name and "id" must
			// be given explicitly.
			switch (_parameter.SortColumn.ToLower(CultureInfo.InvariantCulture))
			{
				case "rank":
					_queryBuilder.Append("rank ");
					break;
				case "enabled":
					_queryBuilder.Append("enabled ");
					break;
				case "id":
					_queryBuilder.Append("id ");
					break;
				default:
					_queryBuilder.Append("vendor_name ");
					break;
			}
			if (!string.IsNullOrEmpty(_parameter.SortOrder) && _parameter.SortOrder.ToLower(CultureInfo.InvariantCulture) == "desc")
			{
				_queryBuilder.Append("DESC ");
			}
			else
			{
				_queryBuilder.Append("ASC ");
			}
			_queryBuilder.Append(") AS row, ");
			#endregion
			_queryBuilder.AppendLine("id, site_id, vendor_name, rank, has_image, enabled, modified, \r\ncreated, parent_vendor_id, vendor_keywords, internal_name, description ");
		}

		/// <summary>
		/// Source p has one row per vendor-product link carrying the product's rank; PIVOT groups
		/// by every other column and counts product_id per rank 1 to 4, giving one row per vendor.
		/// The LEFT JOINs keep vendors without products, whose null product_id counts as 0 in every
		/// rank column.
		/// </summary>
		private void BuildVendorSelectWithProductCount()
		{
			_queryBuilder.AppendLine("FROM (");
			_queryBuilder.AppendLine(" SELECT vendor.vendor_id AS id, vendor.site_id, vendor_name,  \r\nvendor.rank, vendor.has_image, vendor.enabled, vendor.modified, vendor.created, parent_vendor_id, \r\nvendor_keywords, vendor.internal_name, vendor.description, product.product_id, product.rank product_rank, ");
			// total counts every product_to_vendor row of the vendor without looking at the
			// product, so products of any rank or enabled state are included.
			_queryBuilder.AppendLine("(SELECT COUNT(pv.product_id) FROM product_to_vendor pv \r\nWHERE pv.vendor_id = vendor.vendor_id) total, ");
			if (_parameter.RetrieveLiveProductTotal)
			{
				BuildVendorTotalLiveProductsSelect();
			}
			else
			{
				// A constant zero keeps the live_total column present, so the outer column lists
				// stay valid either way.
				_queryBuilder.AppendLine("0 live_total");
			}
			_queryBuilder.AppendLine("FROM vendor");
			_queryBuilder.AppendLine("LEFT JOIN product_to_vendor");
			_queryBuilder.AppendLine("ON vendor.vendor_id = product_to_vendor.vendor_id");
			_queryBuilder.AppendLine("LEFT JOIN product");
			_queryBuilder.AppendLine("ON product_to_vendor.product_id = product.product_id");
			_queryBuilder.AppendLine("WHERE vendor.site_id = " + _parameter.SiteId.ToString(CultureInfo.InvariantCulture));

			if (!string.IsNullOrEmpty(_parameter.VendorName))
			{
				_queryBuilder.AppendLine(" AND vendor.vendor_name LIKE '%' + @param1 + '%'");
			}
			if (_parameter.VendorType == 1)
			{
				_queryBuilder.AppendLine(" AND vendor.parent_vendor_id IS NULL");
			}
			else if (_parameter.VendorType == 2)
			{
				_queryBuilder.AppendLine(" AND vendor.parent_vendor_id IS NOT NULL");
			}
			if (_parameter.Enabled != null)
			{
				if (_parameter.Enabled.Value)
				{
					_queryBuilder.AppendLine(" AND vendor.enabled = 1");
				}
				else
				{
					_queryBuilder.AppendLine(" AND vendor.enabled = 0");
				}
			}
			if (_parameter.VendorId != null)
			{
				_queryBuilder.AppendLine(" AND vendor.vendor_id = " + _parameter.VendorId.Value.ToString(CultureInfo.InvariantCulture));
			}

			if (!string.IsNullOrEmpty(_parameter.AdminUserIds))
			{
				string vidCount = string.Empty;
				if (_parameter.AdminUserIds.Contains(","))
				{
					vidCount = "GROUP BY vendor_id HAVING COUNT(*) = 2";
				}

				_queryBuilder.AppendLine(" AND vendor.vendor_id IN (SELECT vendor_id FROM admin_user_to_vendor where [user_id] IN (SELECT [value] FROM Global_Split('" + _parameter.AdminUserIds.Replace("'", "''") + "', ','))" + vidCount + ")");
			}
			_queryBuilder.AppendLine(") p");
			_queryBuilder.AppendLine("PIVOT (");
			// A product with a null rank or one outside 1 to 4 still adds to total but to none of
			// the four rank columns.
			_queryBuilder.AppendLine("COUNT(product_id) for product_rank IN ([1], [2], [3], [4])");
			_queryBuilder.AppendLine(") pvt");
		}

		private void BuildVendorSelect()
		{
			_queryBuilder.AppendLine("FROM (");
			_queryBuilder.AppendLine(" SELECT vendor.vendor_id AS id, vendor.site_id, vendor_name,  \r\nvendor.rank, vendor.has_image, vendor.enabled, vendor.modified, vendor.created, parent_vendor_id, \r\nvendor_keywords, vendor.internal_name, vendor.description ");
			_queryBuilder.AppendLine("FROM vendor");
			_queryBuilder.AppendLine("WHERE vendor.site_id = " + _parameter.SiteId.ToString(CultureInfo.InvariantCulture));

			if (!string.IsNullOrEmpty(_parameter.VendorName))
			{
				_queryBuilder.AppendLine(" AND vendor.vendor_name LIKE '%' + @param1 + '%'");
			}
			if (_parameter.VendorType == 1)
			{
				_queryBuilder.AppendLine(" AND vendor.parent_vendor_id IS NULL");
			}
			else if (_parameter.VendorType == 2)
			{
				_queryBuilder.AppendLine(" AND vendor.parent_vendor_id IS NOT NULL");
			}
			if (_parameter.Enabled != null)
			{
				if (_parameter.Enabled.Value)
				{
					_queryBuilder.AppendLine(" AND vendor.enabled = 1");
				}
				else
				{
					_queryBuilder.AppendLine(" AND vendor.enabled = 0");
				}
			}
			if (_parameter.VendorId != null)
			{
				_queryBuilder.AppendLine(" AND vendor.vendor_id = " + _parameter.VendorId.Value.ToString(CultureInfo.InvariantCulture));
			}

			if (!string.IsNullOrEmpty(_parameter.AdminUserIds))
			{
				string vidCount = string.Empty;
				if (_parameter.AdminUserIds.Contains(","))
				{
					vidCount = "GROUP BY vendor_id HAVING COUNT(*) = 2";
				}

				_queryBuilder.AppendLine(" AND vendor.vendor_id IN (SELECT vendor_id FROM admin_user_to_vendor where [user_id] IN (SELECT [value] FROM Global_Split('" + _parameter.AdminUserIds.Replace("'", "''") + "', ','))" + vidCount + ")");
			}
			// Derived table temp_vendor holds the filtered vendor rows that BuildColumnSelect
			// numbers.
			_queryBuilder.AppendLine(") temp_vendor");
		}

		/// <summary>
		/// Correlated on the outer vendor row, this counts distinct linked products where the
		/// vendor, product, link, category link and category are all enabled; DISTINCT stops a
		/// product in two categories from counting twice, and a disabled vendor yields 0.
		/// </summary>
		private void BuildVendorTotalLiveProductsSelect()
		{
			_queryBuilder.AppendLine("(");
			_queryBuilder.AppendLine("SELECT COUNT(DISTINCT p.product_id)");
			_queryBuilder.AppendLine("FROM product p");
			_queryBuilder.AppendLine("INNER JOIN product_to_vendor pv");
			_queryBuilder.AppendLine("ON p.product_id = pv.product_id");
			_queryBuilder.AppendLine("INNER JOIN product_to_category pc");
			_queryBuilder.AppendLine("ON p.product_id = pc.product_id");
			_queryBuilder.AppendLine("INNER JOIN category c");
			_queryBuilder.AppendLine("ON pc.category_id = c.category_id");
			_queryBuilder.AppendLine("WHERE vendor.enabled = 1 AND pv.vendor_id = vendor.vendor_id \r\nAND p.enabled = 1 AND pv.enabled = 1 AND pc.enabled = 1 AND c.enabled = 1");
			_queryBuilder.AppendLine(") live_total");
		}

		private void BuildPagedWhere()
		{
			// ROW_NUMBER starts at 1 and BETWEEN is inclusive, so StartIndex 11 and EndIndex 20
			// return rows 11 to 20, ten vendors.
			_queryBuilder.AppendLine("WHERE row BETWEEN " + _parameter.StartIndex.ToString(CultureInfo.InvariantCulture) + " AND " + _parameter.EndIndex.ToString(CultureInfo.InvariantCulture));
		}

		private void BuildPagedOrder()
		{
			// With the empty default SortColumn the page carries no outer ORDER BY, even though
			// row numbers were still assigned by the fallback column.
			if (!string.IsNullOrEmpty(_parameter.SortColumn))
			{
				_queryBuilder.AppendLine("ORDER BY row");
			}
		}
		#endregion
	}

	/// <summary>
	/// Filter, paging and sort input for VendorListQueryBuilder; the constructor sets SortColumn to
	/// empty so the builder's ToLower calls see null only if a caller assigns it.
	/// </summary>
	[Serializable]
	public class VendorListQueryParameter
	{
		public int SiteId
		{
			get;
			set;
		}
		public string VendorName
		{
			get;
			set;
		}
		/// <summary>
		/// 1-based inclusive row bounds used by BuildPagedWhere, together with EndIndex.
		/// </summary>
		public int StartIndex
		{
			get;
			set;
		}
		public int EndIndex
		{
			get;
			set;
		}
		public string SortColumn
		{
			get;
			set;
		}
		public string SortOrder
		{
			get;
			set;
		}
		public bool RetrieveLiveProductTotal
		{
			get;
			set;
		}
		public int VendorType
		{
			get;
			set;
		}
		public bool? Enabled
		{
			get;
			set;
		}
		public int? VendorId
		{
			get;
			set;
		}
		/// <summary>
		/// Comma-separated user ids; a comma changes the match rule, as traced in BuildCount.
		/// </summary>
		public string AdminUserIds
		{
			get;
			set;
		}

		public VendorListQueryParameter()
		{
			SortColumn = string.Empty;
		}

		/// <summary>
		/// Serializes all public properties to JSON, encodes the text as UTF-8 and returns it as
		/// Base64, so two instances with equal property values produce equal strings.
		/// </summary>
		public override string ToString()
		{
			string key = "Null";
			byte[] buffer = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this));
			key = Convert.ToBase64String(buffer);
			return key;
		}
	}
}

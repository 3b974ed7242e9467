/*
 * Builds one SQL text with two statements from a ProductListQueryParameter: a paged product
 * select, then a count that assigns the number of matches to @totalCount. BuildQuery runs
 * BuildPagedSelect and then BuildCount, and both append to the same StringBuilder, so the output
 * follows that call order. The inner select numbers the rows with ROW_NUMBER over the chosen sort
 * column. The outer select keeps only the rows whose number falls in the StartIndex..EndIndex
 * window. Both statements pick the same FROM variant from CategoryId and VendorId and add the same
 * WHERE filters, so the count matches the unpaged result set.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System.Globalization;
    using System.Text;

    public class ProductListQueryBuilder
    {
        /// <summary>
        /// Holds all generated SQL. It is created once in the constructor and only ever appended
        /// to, so the text from every Build step lands in it in call order.
        /// </summary>
        private StringBuilder _queryBuilder;
        /// <summary>
        /// Read by every Build step. SortColumn must not be null, because BuildColumnSelect calls
        /// ToLower on it; the parameter's constructor sets it to an empty string.
        /// </summary>
        private ProductListQueryParameter _parameter;

        public ProductListQueryBuilder(ProductListQueryParameter parameter)
        {
            _queryBuilder = new StringBuilder();
            _parameter = parameter;
        }

        public string BuildQuery()
        {
            this.BuildPagedSelect();
            this.BuildCount();
            return _queryBuilder.ToString();
        }

        /// <summary>
        /// The outer column list names id rather than product_id, because the inner select renames
        /// product.product_id to id. The row column is used for filtering and ordering but is not
        /// returned.
        /// </summary>
        private void BuildPagedSelect()
        {
            _queryBuilder.AppendLine("SELECT id, site_id, parent_product_id, product_name,  ");
            _queryBuilder.AppendLine("rank, has_image, catalog_number, enabled, modified, created, product_type, status, has_model, ");
            _queryBuilder.AppendLine("has_related, flag1, flag2, flag3, flag4, search_rank, search_content_modified, hidden, completeness, business_value, ");
            _queryBuilder.AppendLine("ignore_in_rapid, show_in_matrix, show_detail_page, default_rank, default_search_rank ");
            _queryBuilder.AppendLine("FROM (");
            this.BuildSelect();
            _queryBuilder.AppendLine(" ) paged_product");
            this.BuildPagedWhere();
            this.BuildPagedOrder();
        }

        /// <summary>
        /// Emits the numbered column list, one FROM variant, and the shared WHERE. For example,
        /// CategoryId 5 with VendorId null takes the category-only branch. Exactly one branch
        /// matches any mix of the two nullable ids.
        /// </summary>
        private void BuildSelect()
        {
            this.BuildColumnSelect();
            // Category and Vendor undefined
            if (!_parameter.CategoryId.HasValue &&
                !_parameter.VendorId.HasValue)
            {
                this.BuildProductSelect();
            }
            // Both are defined
            else if (_parameter.CategoryId.HasValue &&
                _parameter.VendorId.HasValue)
            {
                this.BuildCategoryVendorProductSelect();
            }
            // One is defined, the other is undefined
            else if (_parameter.CategoryId.HasValue)
            {
                this.BuildCategoryProductSelect();
            }
            else if (_parameter.VendorId.HasValue)
            {
                this.BuildVendorProductSelect();
            }

            // Add where clause that is common to all variants
            this.BuildWhere();
        }

        private void BuildCount()
        {
            _queryBuilder.AppendLine();
            _queryBuilder.AppendLine("SELECT @totalCount = COUNT(*)");

            // Category and Vendor undefined
            if (!_parameter.CategoryId.HasValue &&
                !_parameter.VendorId.HasValue)
            {
                this.BuildProductSelect();
            }
            // Both are defined
            else if (_parameter.CategoryId.HasValue &&
                _parameter.VendorId.HasValue)
            {
                this.BuildCategoryVendorProductSelect();
            }
            // One is defined, the other is undefined
            else if (_parameter.CategoryId.HasValue)
            {
                this.BuildCategoryProductSelect();
            }
            else if (_parameter.VendorId.HasValue)
            {
                this.BuildVendorProductSelect();
            }

            // Add where clause that is common to all variants
            this.BuildWhere();
        }

        private void BuildColumnSelect()
        {
            _queryBuilder.Append("SELECT ");

            // The numbering order decides which products land in each page. SortColumn is compared
            // case-insensitively: "CatalogNumber" becomes "catalognumber", which maps to
            // product.catalog_number. An empty or unknown value such as "price" falls back to
            // product.product_name.
            _queryBuilder.Append("ROW_NUMBER() OVER (ORDER BY ");
            // Sort column
            switch (_parameter.SortColumn.ToLower(CultureInfo.InvariantCulture))
            {
                case "id":
                    _queryBuilder.Append("product.product_id ");
                    break;
                case "modified":
                    _queryBuilder.Append("product.modified ");
                    break;
                case "created":
                    _queryBuilder.Append("product.created ");
                    break;
                case "catalognumber":
                    _queryBuilder.Append("product.catalog_number ");
                    break;
                default:
                    _queryBuilder.Append("product.product_name ");
                    break;
            }

            // Sort order
            if (!string.IsNullOrEmpty(_parameter.SortOrder) &&
                _parameter.SortOrder.ToLower(CultureInfo.InvariantCulture) == "desc")
            {
                _queryBuilder.Append("DESC ");
            }
            else
            {
                _queryBuilder.Append("ASC ");
            }
            // The alias row is what BuildPagedWhere and BuildPagedOrder refer to in the outer
            // query.
            _queryBuilder.Append(") AS row, ");

            _queryBuilder.AppendLine("product.product_id AS id, site_id, parent_product_id, product_name,  ");
            _queryBuilder.AppendLine("rank, has_image, catalog_number, enabled, modified, created, product_type, status, has_model, ");
            _queryBuilder.AppendLine("has_related, flag1, flag2, flag3, flag4, search_rank, search_content_modified, hidden, completeness, ");
            _queryBuilder.AppendLine("business_value, ignore_in_rapid, show_in_matrix, show_detail_page, default_rank, default_search_rank ");
        }

        private void BuildProductSelect()
        {
            _queryBuilder.AppendLine("FROM product");
        }

        /// <summary>
        /// The DISTINCT subquery yields each product id once, even when a product has several rows
        /// for the category. Joining it back to product then supplies the columns without
        /// duplicating products.
        /// </summary>
        private void BuildCategoryProductSelect()
        {
            _queryBuilder.AppendLine("FROM (");
            _queryBuilder.AppendLine("SELECT DISTINCT product_to_category.product_id");
            _queryBuilder.AppendLine("FROM product_to_category");
            _queryBuilder.AppendLine("WHERE product_to_category.category_id = " + _parameter.CategoryId.Value.ToString(CultureInfo.InvariantCulture));
            _queryBuilder.AppendLine(") distinct_product");
            _queryBuilder.AppendLine("INNER JOIN product");
            _queryBuilder.AppendLine("ON distinct_product.product_id = product.product_id");
        }

        private void BuildVendorProductSelect()
        {
            _queryBuilder.AppendLine("FROM (");
            _queryBuilder.AppendLine("SELECT DISTINCT product_to_vendor.product_id");
            _queryBuilder.AppendLine("FROM product_to_vendor");
            _queryBuilder.AppendLine("WHERE product_to_vendor.vendor_id = " + _parameter.VendorId.Value.ToString(CultureInfo.InvariantCulture));
            _queryBuilder.AppendLine(") distinct_product");
            _queryBuilder.AppendLine("INNER JOIN product");
            _queryBuilder.AppendLine("ON distinct_product.product_id = product.product_id");
        }

        /// <summary>
        /// Joining the two mapping tables on product_id keeps only products that are linked to both
        /// the given category and the given vendor.
        /// </summary>
        private void BuildCategoryVendorProductSelect()
        {
            _queryBuilder.AppendLine("FROM (");
            _queryBuilder.AppendLine("SELECT DISTINCT product_to_category.product_id");
            _queryBuilder.AppendLine("FROM product_to_category");
            _queryBuilder.AppendLine("INNER JOIN product_to_vendor");
            _queryBuilder.AppendLine("ON product_to_category.product_id = product_to_vendor.product_id");
            _queryBuilder.AppendLine("WHERE product_to_category.category_id = " + _parameter.CategoryId.Value.ToString(CultureInfo.InvariantCulture));
            _queryBuilder.AppendLine(" AND product_to_vendor.vendor_id = " + _parameter.VendorId.Value.ToString(CultureInfo.InvariantCulture));
            _queryBuilder.AppendLine(") distinct_product");
            _queryBuilder.AppendLine("INNER JOIN product");
            _queryBuilder.AppendLine("ON distinct_product.product_id = product.product_id");
        }

        private void BuildWhere()
        {
            // The site filter and the product_type <> 3 exclusion are always added. Every later
            // filter is added only when its parameter has a value.
            _queryBuilder.AppendLine("WHERE product.site_id = " + _parameter.SiteId.ToString(CultureInfo.InvariantCulture));
            _queryBuilder.AppendLine(" AND product.product_type <> 3");

            // Add parameter to filter product id
            if (_parameter.ProductId.HasValue)
            {
                _queryBuilder.AppendLine(" AND product.product_id = " + _parameter.ProductId.Value.ToString(CultureInfo.InvariantCulture));
            }

            // Add parameter to filter product enabled state
            if (_parameter.Enabled.HasValue)
            {
                // Enabled true adds enabled = 1, false adds enabled = 0, and null adds no enabled
                // filter.
                if (_parameter.Enabled.Value)
                {
                    _queryBuilder.AppendLine(" AND product.enabled = 1");
                }
                else
                {
                    _queryBuilder.AppendLine(" AND product.enabled = 0");
                }
            }

            // Add parameter to filter product status
            if (_parameter.Status.HasValue)
            {
                _queryBuilder.AppendLine(" AND product.status = " + ((int)_parameter.Status.Value).ToString(CultureInfo.InvariantCulture));
            }

            // Add parameter to filter product name string
            if (!string.IsNullOrEmpty(_parameter.ProductName))
            {
                // This filter is a substring match on the bound @param1, while the catalog-number
                // filter below is an exact match on @param2.
                _queryBuilder.AppendLine(" AND product.product_name LIKE '%' + @param1 + '%'");
            }

            // Add parameter to filter product number string
            if (!string.IsNullOrEmpty(_parameter.CatalogNumber))
            {
                _queryBuilder.AppendLine(" AND product.catalog_number = @param2");
            }

            // Exclude parent products, or parent and child products
            if (!_parameter.ExcludeParentChildProducts.HasValue && _parameter.ExcludeParentProducts.HasValue)
            {
                // ExcludeParentProducts applies only while ExcludeParentChildProducts is null.
                // When it is true, products that appear as parent_product_id in product_to_product
                // are dropped; when it is false, nothing is added.
                if (_parameter.ExcludeParentProducts.Value)
                {
                    _queryBuilder.AppendLine("AND product.product_id NOT IN (SELECT parent_product_id FROM dbo.product_to_product)");
                }
            }
            // The reverse case: ExcludeParentChildProducts applies only while
            // ExcludeParentProducts is null. When true, it drops products on either side of
            // product_to_product. If both flags have values, neither clause is added.
            if (_parameter.ExcludeParentChildProducts.HasValue && !_parameter.ExcludeParentProducts.HasValue)
            {
                if (_parameter.ExcludeParentChildProducts.Value)
                {
                    _queryBuilder.AppendLine("AND product.product_id NOT IN (SELECT parent_product_id FROM dbo.product_to_product UNION SELECT product_id FROM dbo.product_to_product)");
                }
            }
        }

        private void BuildPagedWhere()
        {
            // BETWEEN includes both ends, and ROW_NUMBER starts at 1. For example, StartIndex 11
            // and EndIndex 20 return the second page of ten rows.
            _queryBuilder.AppendLine("WHERE row BETWEEN " + _parameter.StartIndex.ToString(CultureInfo.InvariantCulture) + " AND " + _parameter.EndIndex.ToString(CultureInfo.InvariantCulture));
        }

        private void BuildPagedOrder()
        {
            // ORDER BY row is added only for a non-empty SortColumn. With an empty one, the rows
            // are still numbered by product_name, but the outer result has no ORDER BY.
            if (!string.IsNullOrEmpty(_parameter.SortColumn))
            {
                _queryBuilder.AppendLine("ORDER BY row");
            }
        }
    }
}

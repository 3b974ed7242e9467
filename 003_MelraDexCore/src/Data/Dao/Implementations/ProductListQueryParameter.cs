/*
 * Carries the site, category, vendor and other filters, the paging window and the sort choice that
 * ProductListQueryBuilder turns into SQL. Its ToString renders the whole object as Base64-encoded
 * JSON.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    using System;
    using System.Text;
    using Newtonsoft.Json;
    using MelraDex.Core.Data.Entities;

    [Serializable()]
	public class ProductListQueryParameter
    {
        public int SiteId { get; set; }

        public int? CategoryId { get; set; }

        public int? VendorId { get; set; }

        public int? ProductId { get; set; }

        public string ProductName { get; set; }

        public string CatalogNumber { get; set; }
        
        /// <summary>
        /// StartIndex and EndIndex are inclusive, 1-based row numbers that the builder places in
        /// its BETWEEN clause.
        /// </summary>
        public int StartIndex { get; set; }

        public int EndIndex { get; set; }

        public string SortColumn { get; set; }

        public string SortOrder { get; set; }

        public bool? Enabled { get; set; }

        public Status? Status { get; set; }

        public ProductListQueryParameter()
        {
            // Starting with an empty string keeps the builder's ToLower call from meeting null and
            // makes product_name the default sort.
            this.SortColumn = string.Empty;
        }

        public bool? ExcludeParentProducts { get; set; }

        public bool? ExcludeParentChildProducts { get; set; }


        public string SortyBy { get; set; }

        /// <summary>
        /// Output the values of the paramter as a Serialized string
        /// </summary>
        /// <returns>String Representation of the parameter</returns>
        public override string ToString()
        {
            string retVal = "Null";

            // Json.NET serializes the public properties. The JSON is then UTF-8 encoded and Base64
            // encoded, and that result replaces the "Null" initial value.
            string serialized = JsonConvert.SerializeObject(this);
            Byte[] bits = Encoding.UTF8.GetBytes(serialized);

            retVal = Convert.ToBase64String(bits);

            return retVal;
        }
    }
}

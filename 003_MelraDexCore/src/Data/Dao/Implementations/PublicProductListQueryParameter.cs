/*
 * Holds the filters, paging bounds, flag values and sort choice for a public product list query,
 * and turns itself into text through ToString. The constructor leaves the nullable and string
 * members null and the numeric members zero. Because of this, only the nullable and string members
 * can show that a value was never set.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Serializable]
    public class PublicProductListQueryParameter
    {

        public int SiteId { get; set; }
        public string ManualCategoryIds { get; set; }
        public string AutoCategoryIds { get; set; }
        public string AutoVendorIds { get; set; }
        public string ManualRanks { get; set; }
        public string ManualProductIds { get; set; }

        public int? CategoryTypeId { get; set; }
        public int SubHomeCategoryId { get; set; }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public bool? PagingEnabled { get; set; }
        public long Flag1 { get; set; }
        public long Flag2 { get; set; }
        public long Flag3 { get; set; }
        public long Flag4 { get; set; }

        public int SortByFieldId { get; set; }
        public int MaxNumberOfProducts { get; set; }

        public PublicProductListQueryParameter()
        {
            this.PagingEnabled = null;
            this.ManualCategoryIds = null;
            this.AutoCategoryIds = null;
            this.AutoVendorIds = null;
            this.ManualRanks = null;
            this.ManualProductIds = null;
            this.SubHomeCategoryId = 0;
            this.CategoryTypeId = null;
            this.SortByFieldId = 0;
            this.Flag1 = 0L;
            this.Flag2 = 0L;
            this.Flag3 = 0L;
            this.Flag4 = 0L;
        }

        /// <summary>
        /// Serializes every public property to JSON with Json.NET, encodes that JSON as UTF-8 and
        /// returns the Base64 of the bytes, so two instances with equal property values give equal
        /// strings. Base64 turns each 3 bytes into 4 characters, so 300 bytes of JSON give 400
        /// characters.
        /// </summary>
        public override string ToString()
        {
            string serializedString = "Null";

            string json = JsonConvert.SerializeObject(this);
            Byte[] dataBytes = Encoding.UTF8.GetBytes(json);
            serializedString = Convert.ToBase64String(dataBytes);
            return serializedString;
        }
    }
}

/*
 * Carries the inputs for ReviewListQueryBuilder and can render itself as Base64-encoded UTF-8
 * JSON.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Newtonsoft.Json;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Serializable]
    public class ReviewListQueryParameter
    {
        public int SiteId { get; set; }

        public int StartIndex { get; set; }

        public int EndIndex { get; set; }

        public GeoLocation GeoLocation { get; set; }

        public List<int> VendorIdList { get; set; }

        public List<int> ProductIdList { get; set; }

        public Dictionary<string, string> ModuleSettings { get; set; }

        public List<int> ArticleIdList { get; set; }

        public int? CategoryId { get; set; }

        /// <summary>
        /// Lists, the settings dictionary and GeoLocation start non-null, so the builder's
        /// country-flag filter is on unless a caller sets GeoLocation to null. CategoryId stays
        /// null.
        /// </summary>
        public ReviewListQueryParameter()
        {
            this.SiteId = 0;
            this.StartIndex = 0;
            this.EndIndex = 0;
            this.VendorIdList = new List<int>();
            this.ProductIdList = new List<int>();
            this.GeoLocation = new GeoLocation();
            this.ModuleSettings = new Dictionary<string, string>();
            this.ArticleIdList = new List<int>();
        }

        /// <summary>
        /// Serializes the public properties with Json.NET and then Base64-encodes the bytes. The
        /// "Null" starting value is always overwritten.
        /// </summary>
        public override string ToString()
        {
            string serializedString = "Null";
            string json = JsonConvert.SerializeObject(this);
            serializedString = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
            return serializedString;
        }
    }
}

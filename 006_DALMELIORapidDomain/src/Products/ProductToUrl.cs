/*
 * A serializable link between a product and a URL that carries four country flag values, with
 * navigation references to both sides.
 */
using System;
using System.Text;
using DALMELIO.Rapid.Domain.Common;

namespace DALMELIO.Rapid.Domain.Products
{
    [Serializable]
    public class ProductToUrl : DomainEntity
    {
        public int ProductId { get; set; }
        public int UrlId { get; set; }
		/// <summary>
		/// These flags are non-nullable long, so an unset flag reads 0, unlike the nullable flags
		/// on Price.
		/// </summary>
		public long CountryFlag1 { get; set; }
        public long CountryFlag2 { get; set; }
        public long CountryFlag3 { get; set; }
        public long CountryFlag4 { get; set; }

        public virtual Product Product { get; set; }
        public virtual Url Url { get; set; }
        /// <summary>
        /// ToString prints the ids and flags but leaves out the Product and Url objects.
        /// </summary>
        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendFormat("{0}", base.ToString());
            result.AppendFormat("\nProduct Id: {0}", ProductId);
            result.AppendFormat("\nUrl Id: {0}", UrlId);
            result.AppendFormat("\nCountry Flag 1: {0}", CountryFlag1);
            result.AppendFormat("\nCountry Flag 2: {0}", CountryFlag2);
            result.AppendFormat("\nCountry Flag 3: {0}", CountryFlag3);
            result.AppendFormat("\nCountry Flag 4: {0}", CountryFlag4);
            return result.ToString();
        }
    }
}

/*
 * A price that one vendor sets for one product in one currency, with four nullable country flag
 * values and a reference back to the product. ToString lists every field except that reference.
 */
using System;
using System.Text;
using DALMELIO.Rapid.Domain.Common;

namespace DALMELIO.Rapid.Domain.Products
{
	[Serializable]
    public class Price : DomainEntity
    {
        public int ProductId { get; set; }
        public int VendorId { get; set; }
        public int CurrencyId { get; set; }
        public decimal ProductPrice { get; set; }
		
		/// <summary>
		/// These flags are long? here, whereas ProductToUrl declares them as plain long; a null
		/// flag prints as empty text after its label.
		/// </summary>
		public long? CountryFlag1 { get; set; }
		public long? CountryFlag2 { get; set; }
		public long? CountryFlag3 { get; set; }
		public long? CountryFlag4 { get; set; }

        public virtual Product Product { get; set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendFormat("{0}", base.ToString());
            result.AppendFormat("\nProduct Id: {0}", ProductId);
            result.AppendFormat("\nVendor Id: {0}", VendorId);
            result.AppendFormat("\nCurrency Id: {0}", CurrencyId);
            // AppendFormat without a format provider uses the current culture, so the decimal
            // separator changes with the locale.
            result.AppendFormat("\nProduct Price: {0}", ProductPrice);
            result.AppendFormat("\nCountry Flag 1: {0}", CountryFlag1);
            result.AppendFormat("\nCountry Flag 2: {0}", CountryFlag2);
            result.AppendFormat("\nCountry Flag 3: {0}", CountryFlag3);
            result.AppendFormat("\nCountry Flag 4: {0}", CountryFlag4);

            return result.ToString();
        }
    }
}

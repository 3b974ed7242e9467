/*
 * Ties a product to a URL id with four 64-bit CountryFlag values, and lists them line by line in
 * ToString.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ProductUrl : EntityBase
    {
        public int ProductId { get; set; }
        public int UrlId { get; set; }
        public long CountryFlag1 { get; set; }
        public long CountryFlag2 { get; set; }
        public long CountryFlag3 { get; set; }
        public long CountryFlag4 { get; set; }

        public override string ToString()
        {
            StringBuilder productUrlStr = new StringBuilder();
            // The base class text goes first and is ended with a newline; each field then takes
            // its own line.
            productUrlStr.AppendLine(base.ToString());
            productUrlStr.AppendLine("ProductId = " + this.ProductId);
            productUrlStr.AppendLine("UrlId = " + this.UrlId);
            // Longs are concatenated in decimal, so a value of 3 prints as CountryFlag1 = 3.
            productUrlStr.AppendLine("CountryFlag1 = " + this.CountryFlag1);
            productUrlStr.AppendLine("CountryFlag2 = " + this.CountryFlag2);
            productUrlStr.AppendLine("CountryFlag3 = " + this.CountryFlag3);
            productUrlStr.AppendLine("CountryFlag4 = " + this.CountryFlag4);
            return productUrlStr.ToString();
        }
    }
}

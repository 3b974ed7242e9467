/*
 * Describes a vendor's entry at an exhibition, with booth, logo, description and article id, tied
 * to a vendor id and an exhibition id, and listed line by line in ToString.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ExhibitionVendor : EntityBase
    {
        public int VendorId { get; set; }
        public string Booth { get; set; }
        public string LogoName { get; set; }
        public string Description { get; set; }
        public int ArticleId { get; set; }
        public int ExhibitionId { get; set; }

        public override string ToString()
        {
            // An initial AppendLine separates the base class text from the fields; null strings
            // print as empty values.
            StringBuilder sb = new StringBuilder(base.ToString());
            sb.AppendLine();
            sb.AppendLine("VendorId = " + this.VendorId.ToString());
            sb.AppendLine("Booth = " + this.Booth);
            sb.AppendLine("LogoName = " + this.LogoName);
            sb.AppendLine("Description = " + this.Description);
            sb.AppendLine("ArticleId = " + this.ArticleId.ToString());
            sb.AppendLine("ExhibitionId = " + this.ExhibitionId.ToString());
            return sb.ToString();
        }
    }
}

using System.Text;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Use to determine which items should appear in the left column and how un-associated items should be sorted.
	/// </summary>
	[System.Serializable]
	public class ProductVendor : EntityBase
	{
		/// <summary>
		/// PRODUCTID
		/// </summary>
		public int ProductId { get; set; }

		/// <summary>
		/// VENDORID
		/// </summary>
		public int VendorId { get; set; }

		/// <summary>
		/// The four flags are independent. A vendor can be both manufacturer and seller for the
		/// same product.
		/// </summary>
		public bool IsManufacturer { get; set; }

		public bool IsSeller { get; set; }

		public bool ShowGetQuote { get; set; }

		public bool LeadEnabled { get; set; }

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// All six fields are printed after the base entity output.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nProductId = {0}", this.ProductId);
			builder.AppendFormat("\nVendorId = {0}", this.VendorId);
			builder.AppendFormat("\nIsManufacturer = {0}", this.IsManufacturer);
			builder.AppendFormat("\nIsSeller = {0}", this.IsSeller);
			builder.AppendFormat("\nShowGetQuote = {0}", this.ShowGetQuote);
			builder.AppendFormat("\nLeadEnabled = {0}", this.LeadEnabled);

			return builder.ToString();
		}

		/// <summary>
		/// Clone the ProductVendor data - shallow copy.
		/// </summary>
		/// <returns></returns>
		public ProductVendor Clone()
		{
			// Shallow copy. All fields are value types, so the clone is independent apart from
			// whatever the base class holds.
			return (ProductVendor)base.MemberwiseClone();
		}
	}
}

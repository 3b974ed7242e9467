using System.Text;

namespace MelraDex.Core.Data.Entities
{

	/// <summary>
	/// Link row between a product and a category. Both ids together form the key, so a duplicate
	/// pair is the same row.
	/// </summary>
	[System.Serializable]
	public class ProductCategory : EntityBase
	{

		/// <summary>
		/// PRODUCTID - PK
		/// </summary>
		public int ProductId { get; set; }

		/// <summary>
		/// CATEGORYID - PK
		/// </summary>
		public int CategoryId { get; set; }

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nProductId={0}", ProductId);
			builder.AppendFormat("\nCategoryId={0}", CategoryId);

			return builder.ToString();
		}

		/// <summary>
		/// Clone the product data - shallow copy.
		/// </summary>
		/// <returns></returns>
		public ProductCategory Clone()
		{
			// Shallow copy. Both members are ints, so the clone shares no state with the source
			// beyond what the base class holds.
			return (ProductCategory)base.MemberwiseClone();
		}
	}
}

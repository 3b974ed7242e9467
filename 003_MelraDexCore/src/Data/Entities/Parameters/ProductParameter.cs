using System.Text;

namespace MelraDex.Core.Data.Entities.Parameters
{
	/// <summary>
	/// Data Entity - PRODUCTPARAMETER: 
	///		FK1_PRODUCTID
	/// </summary>
	[System.Serializable()]
	public class ProductParameter: BaseParameter
	{

		/// <summary>
		/// PRODUCTID
		/// </summary>
		public int ProductId { get; set; }

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Output order is the base entity, then parameter type and value, then ProductId.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nProductId = {0}", this.ProductId);

			return builder.ToString();
		}

		/// <summary>
		/// Clone the ProductParameter data - shallow copy.
		/// </summary>
		/// <returns></returns>
		public ProductParameter Clone()
		{
			// Shallow copy. ProductId and ParameterType are copied by value, and ParameterValue is
			// shared.
			return (ProductParameter)base.MemberwiseClone();
		}

	}
}

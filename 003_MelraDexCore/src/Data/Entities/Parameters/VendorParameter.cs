using System.Text;

namespace MelraDex.Core.Data.Entities.Parameters
{
	/// <summary>
	/// Data Entity - VENDORPARAMETERS: 
	///		FK1_VENDORID
	/// </summary>
	[System.Serializable()]
	public class VendorParameter: BaseParameter
	{
		/// <summary>
		/// VENDORID
		/// </summary>
		public int VendorId { get; set; }

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Output order is the base entity, then parameter type and value, then VendorId.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nVendorId = {0}", this.VendorId);

			return builder.ToString();
		}

		/// <summary>
		/// Clone the VendorParameter data - shallow copy.
		/// </summary>
		/// <returns></returns>
		public VendorParameter Clone()
		{
			// Shallow copy of all fields, including those inherited from BaseParameter.
			return (VendorParameter)base.MemberwiseClone();
		}
	}
}

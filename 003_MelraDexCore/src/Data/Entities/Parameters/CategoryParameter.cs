using System.Text;

namespace MelraDex.Core.Data.Entities.Parameters
{
	/// <summary>
	/// Data Entity - CATEGORYPARAMETERS:
	///		FK1_CATEGORYID
	/// </summary>
	[System.Serializable()]
	public class CategoryParameter: BaseParameter
	{ 
		/// <summary>
		/// CATEGORYID
		/// </summary>
		public int CategoryId { get; set; }


		/// <summary>
		/// For debug.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Output order is the base entity, then parameter type and value, then CategoryId.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nCategoryId = {0}", this.CategoryId);

			return builder.ToString();
		}

		/// <summary>
		/// Clone the CategoryParameter data - shallow copy.
		/// </summary>
		/// <returns></returns>
		public CategoryParameter Clone()
		{
			// Shallow copy. ParameterValue is shared and ParameterType is copied by value.
			return (CategoryParameter)base.MemberwiseClone();
		}
		
	}
}

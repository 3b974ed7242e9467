using System.Text;

namespace MelraDex.Core.Data.Entities.Parameters
{
	/// <summary>
	/// Data Entity - PAGEPARAMETERS:
	///		FK1_PAMETERTYPE
	///		FK1_PARAMETERTYPE (alternate)
	/// </summary>
	[System.Serializable]
	public class BaseParameter: EntityBase
	{
		/// <summary>
		/// PARAMETERTYPEID
		/// </summary>
		public ParameterType ParameterType { get; set; }
		
		/// <summary>
		/// PARAMETERVALUE
		/// </summary>
		public string ParameterValue { get; set; }


		/// <summary>
		/// For debug.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Derived parameter classes call this and append their own owner id after these two
			// lines.
			StringBuilder builder = new StringBuilder(base.ToString());

			// ParameterValue is kept as a string whatever the ParameterType, so readers must parse
			// it.
			builder.AppendFormat("\nParameterTypeId = {0}", this.ParameterType);
			builder.AppendFormat("\nParameterValue = {0}", this.ParameterValue);

			return builder.ToString();
		}

	}
}

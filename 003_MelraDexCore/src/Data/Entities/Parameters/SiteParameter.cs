using System.Text;

namespace MelraDex.Core.Data.Entities.Parameters
{
	/// <summary>
	/// Data Entity - SITEPARAMETER
	///		FK1_SITEID
	/// </summary>
	[System.Serializable()]
	public class SiteParameter: BaseParameter
	{
		/// <summary>
		/// SITEID
		/// </summary>
		public int SiteId { get; set; }

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Output order is the base entity, then parameter type and value, then SiteId. This
			// class has no Clone.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nSiteId = {0}", this.SiteId);

			return builder.ToString();
		}
	}
}

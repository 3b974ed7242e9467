using System.Text;

using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - ROLES
	/// </summary>
	[System.Serializable]
	public class Role : EntityBase
	{
		/// <summary>
		/// ROLENAME
		///		*** UNIQUE ***
		/// </summary>
		public string Name { get; set; }

		#region ** object overrides **

		/// <summary>
		/// Override ToString to help with debugging
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// AppendLine here uses Environment.NewLine, whereas the other entities embed "\n", so
			// line endings differ between types on Windows.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendLine();
			builder.AppendFormat("RoleName = {0}", this.Name);

			return builder.ToString();
		}

		#endregion // ** object overrides **
	}
}

using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Defines the <see cref="SpiderPageView"/> entity.
    /// <remarks>
    /// BackingTable: spd_SpiderPageView
    /// </remarks>
	/// </summary>
	[Serializable]
	public class SpiderPageView : EntityBase
	{
		/// <summary>
		/// The page view IP.
		/// </summary>
		public string IPAddress { get; set; }

		/// <summary>
		/// The numeric representation of the IP addrerss.
		/// </summary>
		public long IPNumeric { get; set; }

		/// <summary>
		/// The page view timestamp.
		/// </summary>
		/// <seealso cref="DateTime"/>
		public DateTime Timestamp { get; set; }

		/// <summary>
		/// Builds a <see cref="string"/> that represents the <see cref="SpiderPageView"/> object.
		/// </summary>
		/// <seealso cref="string"/>
		public override string ToString()
		{
			// Each field is appended after the base description on its own line.
			StringBuilder builder = new StringBuilder(base.ToString());
			builder.AppendFormat("\nIpAddress = {0}", this.IPAddress);
			// Both the text and numeric forms of the address are written, so logs can be matched
			// against either column.
			builder.AppendFormat("\nIpNumeric = {0}", this.IPNumeric);
			// The timestamp is formatted with the current culture.
			builder.AppendFormat("\nTimeStamp = {0}", this.Timestamp);
			return builder.ToString();
		}
	}
}

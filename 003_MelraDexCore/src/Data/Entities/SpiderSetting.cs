using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	///  Entity object representing the IP blocked by Spider.
    /// <remarks>
    /// BackingTable: spd_SpiderSetting
    /// </remarks>
	/// </summary>
	[Serializable]
	public class SpiderSetting : EntityBase
	{
		/// <summary>
		/// The IpGroupId FK.
		/// </summary>
		public Int32 IpGroupId { get; set; }
		
		/// <summary>
		/// Gets or sets the SpiderSetting name.
		/// </summary>
		public String Name { get; set; }

		/// <summary>
		/// Gets or sets the SpiderSetting value.
		/// </summary>
		public String Value { get; set; }

		/// <summary>
		/// Builds a <see cref="string"/> that represents the <see cref="SpiderSetting"/> object.
		/// </summary>
		/// <returns>String that represents the <see cref="SpiderSetting"/> object.</returns>
		/// <seealso cref="string"/>
		public override string ToString()
		{
			// Each field is appended after the base description on its own line.
			StringBuilder builder = new StringBuilder(base.ToString());
			// Every setting belongs to one IP group through IpGroupId.
			builder.AppendFormat("\nIpGroupId = {0}", this.IpGroupId);
			builder.AppendFormat("\nName = {0}", this.Name);
			// A setting's value is free text, and its meaning depends on its Name.
			builder.AppendFormat("\nValue = {0}", this.Value);
			return builder.ToString();
		}
	}
}

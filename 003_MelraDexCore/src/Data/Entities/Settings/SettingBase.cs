using System.Text;

namespace MelraDex.Core.Data.Entities.Settings
{
	/// <summary>
	///  <p>Data Entity - SETTING: FK1_SETTINGTEMPLATE</p>
	///  <p>Base class for all settings</p>
	/// </summary>
	[System.Serializable]
	public class SettingBase : EntityBase
	{

		/// <summary>
		/// SETTINGNAME
		/// </summary>
		public string SettingName { get; set; }

		/// <summary>
		/// SETTINGVALUE
		/// </summary>
		public string SettingValue { get; set; }


		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Plain concatenation. A null SettingName or SettingValue appends nothing after the
			// "=".
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.Append("\nSettingName = " + this.SettingName);
			builder.Append("\nSettingValue = " + this.SettingValue);

			return builder.ToString();
		}
	}
}

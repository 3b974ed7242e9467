using System.Text;

namespace MelraDex.Core.Data.Entities.Settings
{
	/// <summary>
	/// Data Entity - LU_SETTINGS:
	///		FK1_TRIGGERSETTING
	/// </summary>
	[System.Serializable]
	public class TriggerSetting : SettingBase
	{
		/// <summary>
		/// TRIGGERID
		/// </summary>
		public int TriggerId { get; set; }

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(base.ToString());

			// TriggerId is appended after the setting name and value.
			builder.Append("\nTriggerId = " + this.TriggerId.ToString());

			return builder.ToString();
		}
	}
}

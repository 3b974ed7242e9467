using System.Text;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Entities.Settings
{
	/// <summary>
	/// Data Entity - LU_SETTINGS:
	///		FK1_TASKSETTING
	/// </summary>
	[System.Serializable]
	public class TaskSetting : SettingBase
	{
		/// <summary>
		/// TASKID
		/// </summary>
		public int TaskId { get; set; }

		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(base.ToString());

			// TaskId is appended after the setting name and value.
			builder.Append("\nTaskId = " + this.TaskId.ToString());

			return builder.ToString();
		}
	}
}

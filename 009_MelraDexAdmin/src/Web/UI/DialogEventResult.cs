namespace MelraDex.Admin.Web.UI
{
	/// <summary>
	/// Provides the list of valid dialog event result.
	/// </summary>
	public enum DialogEventResult
	{
		/// <summary>
		/// No action has taken place.
		/// </summary>
		None = 0,
		/// <summary>
		/// One or more actions took place without any errors.
		/// </summary>
		Successful = 1,
		/// <summary>
		/// One or more actions took place but one or more errors occured.
		/// </summary>
		Failed = 2,
		/// <summary>
		/// The dialog was closed without any action taking place.
		/// </summary>
		Close = 3,
		/// <summary>
		/// Shows a warning.
		/// </summary>
		Warning = 4
	}
}

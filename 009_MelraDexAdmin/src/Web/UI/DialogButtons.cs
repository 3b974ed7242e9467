namespace MelraDex.Admin.Web.UI
{
	/// <summary>
	/// Provides the list of valid dialog buttons that can be shown in 
	/// the dialog panel when the Mode of the panel is set to show buttons.
	/// </summary>
	[System.Flags]
	public enum DialogButtons
	{
		/// <summary>
		/// No button is required to be visible.
		/// </summary>
		None = 0,
		/// <summary>
		/// Used to show an 'Ok' button with an associated Id 'OkButton'.
		/// </summary>
		Ok = 1,
		/// <summary>
		/// Used to show a 'Save' button with an associated Id 'SaveButton'.
		/// </summary>
		Save = 2,
		/// <summary>
		/// Used to show a 'Cancel' button with an associated Id 'CancelButton'.
		/// </summary>
		Cancel = 4,
		/// <summary>
		/// Used to show a 'Close' button with an associated Id 'CloseButton'.
		/// </summary>
		Close = 8,
		/// <summary>
		/// Used to show a 'Save &amp; Continue' button with an associated Id 'SaveAndContinueButton'.
		/// </summary>
		SaveAndContinue = 16
	}

}

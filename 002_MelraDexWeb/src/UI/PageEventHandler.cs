namespace MelraDex.Web.UI
{
    using System;

	/// <summary>
	/// Page Event Handler class
	/// </summary>
	/// <param name="sender">The Sender</param>
	/// <param name="e">The Event Args</param>
	public delegate void PageEventHandler(object sender, EventArgs e);
}

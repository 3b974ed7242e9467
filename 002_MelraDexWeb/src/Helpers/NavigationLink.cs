namespace MelraDex.Web.Helpers
{
	using System;

	/// <summary>
	/// Serializable so links can be stored in session or view state.
	/// </summary>
	[Serializable]
	public class NavigationLink
	{
		/// <summary>
		/// Gets or sets the display name.
		/// </summary>
		/// <value>The display name.</value>
		public string DisplayName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the navigation URL.
		/// </summary>
		/// <value>The navigation URL.</value>
		public string NavigateUrl
		{
			get;
			set;
		}
	}
}

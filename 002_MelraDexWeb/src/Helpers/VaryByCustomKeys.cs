namespace MelraDex.Web.Helpers
{
	/// <summary>
	/// The Vary By Custom Controls 
	/// </summary>
	public static class VaryByCustomKeys
	{
		/// <summary>
		/// Site Id
		/// </summary>
		public const string SiteId = "SiteId";
	}
}

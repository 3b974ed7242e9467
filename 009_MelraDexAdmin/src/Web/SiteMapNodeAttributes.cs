namespace MelraDex.Admin.Web
{
	/// <summary>
	/// Provides a list of the accepted attribute names that may be used in the
	/// SiteMapNode custom attributes collection.
	/// </summary>
	public static class SiteMapNodeAttributes
	{
		public const string Subsystem = "subsystem";
		public const string Operation = "operation";
		
	}	
}

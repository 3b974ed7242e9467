namespace MelraDex.Web.ScriptOptimizer
{
	/// <summary>
	/// The Combiner Helper
	/// </summary>
	public static class CombinerHelper
	{
		/// <summary>
		/// The Control Script Query String Key
		/// </summary>
		public const string ControlScriptQueryStringKey = "key";

		/// <summary>
		/// The Control Script Query String Separator Token
		/// </summary>
		public const string ControlScriptQueryStringSeparatorToken = ".";

		/// <summary>
		/// Random Cache Expiration Query String Key
		/// </summary>
		public const string RandomCacheExpirationQueryStringKey = "r";
	}
}

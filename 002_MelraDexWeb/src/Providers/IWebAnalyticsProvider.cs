namespace MelraDex.Web.Providers
{
    using MelraDex.Core.Web.Providers;

	/// <summary>
	/// Web Analytics Provider
	/// </summary>
	public interface IWebAnalyticsProvider
	{
		/// <summary>
		/// Gets the web analytics.
		/// </summary>
		/// <returns>returns Web Analytics object</returns>
		WebAnalytics GetWebAnalytics();
	}
}

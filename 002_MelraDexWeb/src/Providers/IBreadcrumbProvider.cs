namespace MelraDex.Web.Providers
{
	/// <summary>
	/// The Breadcrumb Provider
	/// </summary>
	public interface IBreadcrumbProvider
	{
		/// <summary>
		/// Gets the breadcrumb.
		/// </summary>
		/// <returns>returns breadcrumb</returns>
		Breadcrumb GetBreadcrumb();
	}
}

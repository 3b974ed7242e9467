namespace MelraDex.Web.Providers
{
	/// <summary>
	/// Video Provider Interface
	/// </summary>
	public interface IVideoProvider
	{
		/// <summary>
		/// Gets the first video article id.
		/// </summary>
		/// <returns>first video record.</returns>
		int GetFirstVideoArticleId();
	}
}

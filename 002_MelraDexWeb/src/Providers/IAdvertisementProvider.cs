namespace MelraDex.Web.Providers
{
	/// <summary>
	/// Advertisement Provider
	/// </summary>
	public interface IAdvertisementProvider
	{
		/// <summary>
		/// Gets the advertisement positions.
		/// </summary>
		/// <returns>advertisement positions</returns>
		string GetAdvertisementPositions();
	}
}

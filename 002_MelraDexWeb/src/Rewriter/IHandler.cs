namespace MelraDex.Web.Rewriter
{
	/// <summary>
	/// The Handler Interface
	/// </summary>
	public interface IHandler
	{
		/// <summary>
		/// Handles the request.
		/// </summary>
		/// <returns>returns true if request is not processed else false</returns>
		bool Handle();
	}
}

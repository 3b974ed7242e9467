namespace MelraDex.Web.Providers
{
    using MelraDex.Core.Data.Entities;

	/// <summary>
	/// Content Metadata Provider
	/// </summary>
	public interface IContentMetadataProvider
	{
		/// <summary>
		/// Gets the content metadata.
		/// </summary>
		/// <returns>returns Content Metadata</returns>
		ContentMetadata GetContentMetadata();
	}
}

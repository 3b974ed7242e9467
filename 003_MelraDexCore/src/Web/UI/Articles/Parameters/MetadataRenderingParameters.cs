namespace MelraDex.Core.Web.UI.Articles.Parameters
{
    /// <summary>
    /// Represents the parameters used by the metadata module to render the page URL and page title.
    /// </summary>
    public class MetadataRenderingParameters : RenderingParameters
    {
        /// <summary>
        /// Gets or sets the current site id.
        /// </summary>
        public int CurrentSiteId { get; set; }
    }
}

namespace MelraDex.Core.Web.UI.Articles.Parameters
{
    /// <summary>
    /// Represents the parameters used by the RelatedCategory module
    /// </summary>
    public class RelatedCategoryRenderingParameters : RenderingParameters
    {
        /// <summary>
        /// Gets or sets the current site id.
        /// </summary>
        public int CurrentSiteId { get; set; }
    }
}

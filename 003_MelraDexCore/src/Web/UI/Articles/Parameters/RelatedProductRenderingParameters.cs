namespace MelraDex.Core.Web.UI.Articles.Parameters
{
    using MelraDex.Core.Data.Entities;

    /// <summary>
    /// Represents the parameters used by the related product module.
    /// </summary>
    public class RelatedProductRenderingParameters : RenderingParameters
    {
        #region Parameter names

        /// <summary>
        /// The parameter name for the source lead type
        /// </summary>
        public string LeadTypeParameterName { get; set; }

        /// <summary>
        /// The parameter name for the source content that triggered the lead
        /// </summary>
        public string ContentIdParameterName { get; set; }

        #endregion Parameter names

        #region Parameter values

        /// <summary>
        /// Gets or sets the current site id.
        /// </summary>
        public int CurrentSiteId { get; set; }

        /// <summary>
        /// Gets or sets the fixed product ids to render instead of the ones defined by the product selection logic.
        /// </summary>
        public string FixedProductIds { get; set; }

        /// <summary>
        /// Gets or sets the GEO data of the article, provided by the article infrastructure when the 
        /// article is rendered by the website
        /// </summary>
        public GeoLocation Location { get; set; }

        #endregion Parameter values
    }
}

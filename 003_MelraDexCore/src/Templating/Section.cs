/*
 * Renders an article section as HTML: the section header, then each resource in order, then the
 * footer. All parts come from RenderingEngine and are joined in a StringBuilder.
 */
using System.Text;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Web.UI.Articles;
using MelraDex.Core.Web.UI.Articles.Parameters;

namespace MelraDex.Core.Templating
{
	public class Section : MelraDex.Core.Web.Dto.Articles.Section
	{
		private int _articleId;
		/// <summary>
		/// ArticleId and SiteId are write-only and must be set before Render; otherwise 0 is passed
		/// to RenderingEngine.
		/// </summary>
		public int ArticleId
		{
			set { _articleId = value; }
		}

		private int _siteId;
		public int SiteId
		{
			set { _siteId = value; }
		}

		public string Render(string pageName, string pageTitle)
		{
            var htmlBuilder = new StringBuilder();

            htmlBuilder.Append(
                RenderingEngine.GetRenderedSectionHeader(_articleId, this, _siteId, false, pageName, pageTitle));

            foreach (Resource resource in Resources)
            {
                RenderingParameters parameters = null;
                // Only related-product resources get rendering parameters, which name the query
                // parameters "cids" and "ltid". Every other resource is rendered with null
                // parameters.
                if (resource.ResourceType == MelraDex.Core.Data.Entities.ResourceType.RelatedProduct)
                {
                    parameters = new RelatedProductRenderingParameters
                    {
                        ContentIdParameterName = "cids",
                        LeadTypeParameterName = "ltid"
                    };
                }

                htmlBuilder.Append(
                    RenderingEngine.GetRenderedResource(_articleId, resource, _siteId, false, false, parameters, pageName, pageTitle));
            }

			htmlBuilder.Append(
				RenderingEngine.GetRenderedSectionFooter(this, false));

            return htmlBuilder.ToString();
        }
    }
}

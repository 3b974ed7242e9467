/*
 * Produces the advertisement markup for an article resource. When the page is not printer friendly
 * and the site has a non-empty custom ad-code parameter, it wraps a script call carrying the
 * resource's position in a div. In every other case it returns an empty string.
 */
namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    using System;
    using System.Text;
    using System.Web.UI;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;
    using MelraDex.Core.Helpers;
    using MelraDex.Core.Services;
    using MelraDex.Core.Web.UI.Articles.Parameters;
    using Dto = MelraDex.Core.Web.Dto;
    using AdDto = MelraDex.Core.Web.Dto.Articles;
    using System.Globalization;

    /// <summary>
    /// Advertisement plugin class. 
    /// </summary>
    public class Advertisement : IArticlePlugin
    {
        public Boolean IsPrinterFriendly
        {
            get;
            set;
        }

        public string GenerateHTML(Int32 articleId, AdDto.Resource resource, Int32 siteId, string pageName, string pageTitle)
        {
            // The cast throws InvalidCastException unless the caller passes an
            // AdvertisementResource, so this plugin must only be paired with advertisement
            // resources.
            AdDto.AdvertisementResource adResource = (AdDto.AdvertisementResource)resource;
            if (!IsPrinterFriendly)
            {
                SiteService siteService = ServiceFactory.CreateService<SiteService>();
                SiteParameter parameter = siteService.GetSiteParameter(siteId, ParameterType.OasCustomAdCode);
               
                // The parameter's value only decides whether any ad is emitted; its content is
                // never written into the markup.
                if (parameter != null && !string.IsNullOrEmpty(parameter.ParameterValue))
                {
                    string adMarkup;

                    // Invariant culture keeps the formatted position independent of the server's
                    // current culture.
                    adMarkup = string.Format(CultureInfo.InvariantCulture, "<script type=\"text/javascript\">OAS_AD('{0}')</script>", adResource.Position);

                    StringBuilder sb = new StringBuilder();
                    sb.Append("<div id=\"advertisement");
                    sb.Append("\" class=\"advertisement\" >");
                    sb.Append(adMarkup);
                    sb.Append("</div>");

                    return sb.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
    }
}

/*
 * Exposes a site's display details to templates. The constructor loads the Site once, and the
 * properties derive image, navigation and logo URLs and the email texts from it. The two URLs are
 * cached once they are non-empty.
 */
using System.Text;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Web;

namespace MelraDex.Core.Templating
{
	public class SiteDetail
	{
        #region Local Variables
        private Site _site;
        private string _imageUrl;
        private string _url;
        /// <summary>
        /// Shared by SiteCopyrightMessage and EmailLogoUrl.
        /// </summary>
        private EmailService _emailService = ServiceFactory.CreateService<EmailService>();
        #endregion

		#region Public Properties
        public Site Site
        {
            get { return _site; }
        }
		#endregion

		#region Constructor
        public SiteDetail(int siteId)
		{
            SiteService siteService = ServiceFactory.CreateService<SiteService>();

            _site = siteService.GetSite(siteId);
		}
		#endregion

		#region Public Memebers Accessors
        public string ImageUrl
        {
            get
            {
                // An empty result from GetImageUrl is not kept, so the lookup repeats on each
                // access until it yields a URL.
                if (string.IsNullOrEmpty(_imageUrl))
                {
                    _imageUrl = GetImageUrl();
                }
                return _imageUrl;
            }
        }

        public string NavigationUrl
        {
            get
            {
                if (string.IsNullOrEmpty(_url))
                {
                    _url = UrlProvider.GetSiteUrl(_site.Id);
                }
                return _url;
            }
        }

        /// <summary>
        /// Appends the header image name directly to the site's images media URL, with no separator
        /// added. It returns an empty string when either part is empty.
        /// </summary>
        private string GetImageUrl()
        {
            StringBuilder builder = new StringBuilder();
			if (!string.IsNullOrEmpty(_site.HeaderImage))
			{
				string medialUrl = MelraDex.Core.Helpers.PathHelper.GetSiteImagesMediaUrl(_site.MediaUrl);

				if (!string.IsNullOrEmpty(medialUrl))
				{
					builder.Append(medialUrl + _site.HeaderImage);
				}
			}

			return builder.ToString();
        }

        public string SiteCopyrightMessage
        {
            get
            {
                return _emailService.GetCopyrightMessage(Site);
            }
        }

        public string SiteSignature
        {
            get
            {
                // For example, a site named "Garden" gives "The Garden Team".
                return "The " + Site.Name + " Team";
            }
        }

        public string EmailLogoUrl
        {
            get
			{
				string emailLogoUrl = string.Empty;
                // The logo URL is requested only when the site has a navigation URL; otherwise the
                // result is an empty string.
                if (!string.IsNullOrEmpty(NavigationUrl))
                {
                    emailLogoUrl = _emailService.GetEmailLogoUrl(Site,
                        NavigationUrl);
                }

                return emailLogoUrl;
            }
        }
		#endregion
	}
}

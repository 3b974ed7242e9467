/*
 * Loads one campaign by id through the bulk email service and exposes it to templates. It offers a
 * publish date and a subscription-preferences link built for the campaign's site.
 */
using System.Globalization;
using System.Collections.Specialized;
using System.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Web;
using UrlType = MelraDex.Core.Web.UrlType;

namespace MelraDex.Core.Templating
{
	/// <summary>
	/// Summary description for CampaignDetail.
	/// </summary>
	public class CampaignDetail
	{
		private const string DateTimeFormat = "dddd, MMMM dd, yyyy";

		private Campaign _campaign;

		#region CampaignField

		public Campaign Campaign
		{
			get
			{
				return _campaign;
			}
		}
		#endregion

		#region DatePublished

        /// <summary>
        /// This will print a date published.
        /// </summary>
        /// <seealso cref="DateTimeFormat">DateTimeFormat</seealso>
		public string DatePublished( string format )
		{
		    string outputString = string.Empty;
		    // A null or empty format uses the long-date pattern. A rescheduled date takes priority
		    // over the scheduled one, and with neither set the result is an empty string.
		    if (string.IsNullOrEmpty(format))
			{
				format = DateTimeFormat;
			}
            // Rescheduled date
			if (Campaign.CampaignRescheduledDate.HasValue)
			{
				outputString = Campaign.CampaignRescheduledDate.Value.ToString(format, CultureInfo.InvariantCulture);
			}
            // Scheduled date
            else if (Campaign.CampaignScheduledDate.HasValue)
			{
				outputString = Campaign.CampaignScheduledDate.Value.ToString(format, CultureInfo.InvariantCulture);
			}

		    return outputString;
		}
		#endregion

        public string SubscriptionPreferencesUrl(string label)
        {
            if (string.IsNullOrWhiteSpace(label))
                label = "Preferences";
            StringDictionary additionalQueryStrings = new StringDictionary();

            // The query values are bracketed placeholders meant to stay as literal text in the
            // link.
            additionalQueryStrings.Add("email", "[email,fallback=]");
            additionalQueryStrings.Add("userid", "[userid,fallback=]");
            additionalQueryStrings.Add("spkey", "[spkey,fallback=]");

            int siteId = Campaign.SiteId;
            
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            FixedUrlService fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();

            // Finds the site's page keyed "SubscriptionPreferences" and builds a full URL to its
            // fixed URL, with the three query values added.
            Page subscriptionPage = siteService.GetPage(siteId, "SubscriptionPreferences");            
            string url = UrlProvider.GenerateNavigateUrl(
                fixedUrlService.GetFixedUrl(ContentType.Page, subscriptionPage.Id), UrlType.Full, additionalQueryStrings, siteId, false);
            
            // Decoding undoes any percent-encoding so the placeholders keep their bracketed form;
            // it needs a current HTTP request, since HttpContext.Current is read.
            url = HttpContext.Current.Server.UrlDecode(url);

            return "<a href=\"" + url + "\">" + label + "</a>";
        }

        public CampaignDetail(int campaignId)
        {
            BulkEmailService bulkEmailService = ServiceFactory.CreateService<BulkEmailService>();
            // Every other member reads the campaign loaded here.
            _campaign = bulkEmailService.GetCampaign(campaignId);
        }
    }
}

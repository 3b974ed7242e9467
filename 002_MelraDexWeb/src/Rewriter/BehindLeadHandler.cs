/*
 * Puts content behind a lead form. Handle keeps the current fixed URL's settings for the current
 * site and goes on only if one has key BehindLead and value exactly True. RewriteToBehindLeadPage
 * then parses the product, category and lead type ids and the RegisterNotRequiredToLeadSubmit
 * flag. When all ids are positive and the visitor has not already submitted a lead, it loads the
 * ContentBehindLead page. It then rewrites the request with bl, rnr, cids, catid and ltid, plus
 * mkt when the request carries it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Web;

namespace MelraDex.Web.Rewriter
{
	public class BehindLeadHandler : IHandler
	{
		public bool Handle()
		{ 
			bool handled = false;
			FixedUrl fixedUrl = SiteContext.Current.FixedUrl;

			if(fixedUrl != null)
			{
				IEnumerable<FixedUrlSetting> fixedUrlSettings =
					ServiceFactory.CreateService<FixedUrlService>().GetFixedUrlSettings(fixedUrl.Id).Where(
						f => f.SiteId == SiteContext.Current.Site.Id);

				if(fixedUrlSettings.Count() > 0)
				{
					// The comparison is case-sensitive, so a value of true does not enable the
					// gate.
					if(fixedUrlSettings.Where(s => s.FixedUrlSettingKey == "BehindLead" && s.FixedUrlSettingValue == "True").Count() > 0)
						handled = RewriteToBehindLeadPage(fixedUrlSettings);
				}
			}
			return handled;
		}

		/// <summary>
		/// Returns true only when the rewrite to the ContentBehindLead page actually happened.
		/// </summary>
		private static bool RewriteToBehindLeadPage(IEnumerable<FixedUrlSetting> fixedUrlSettings)
		{
			bool handled = false;
			bool registerNotRequiredToLeadSubmit = false;
			int productId = 0;
			int categoryId = 0;
			int leadTypeId = 0;			

			var fusProductId = fixedUrlSettings.FirstOrDefault(S => S.FixedUrlSettingKey == "BehindLeadProductId");
			if (fusProductId != null)
				int.TryParse(fusProductId.FixedUrlSettingValue, out productId);

			var fusCategoryId = fixedUrlSettings.FirstOrDefault(S => S.FixedUrlSettingKey == "BehindLeadCategoryId");
			if (fusCategoryId != null)
				int.TryParse(fusCategoryId.FixedUrlSettingValue, out categoryId);

			var fusLeadTypeId = fixedUrlSettings.FirstOrDefault(S => S.FixedUrlSettingKey == "BehindLeadLeadTypeId");
			if (fusLeadTypeId != null)
				int.TryParse(fusLeadTypeId.FixedUrlSettingValue, out leadTypeId);
			
			var fusRegisterNotRequiredToLeadSubmit = fixedUrlSettings.FirstOrDefault(S => S.FixedUrlSettingKey == "RegisterNotRequiredToLeadSubmit");
			if (fusRegisterNotRequiredToLeadSubmit != null)
				bool.TryParse(fusRegisterNotRequiredToLeadSubmit.FixedUrlSettingValue, out registerNotRequiredToLeadSubmit);
			

			// All three ids must be positive. For example, productId 12 with categoryId 0 skips
			// the rewrite and returns false.
			if (categoryId > 0 && productId > 0 && leadTypeId > 0)
			{
				bool isLeadSubmitted = false;
				SecurityManager securityManager = new SecurityManager();
				// Anonymous visitors are treated as not having submitted a lead, so only the
				// ContentBehindLeadSubmit check below can let them through.
				if (securityManager.IsAuthenticated)
				{
					isLeadSubmitted = ServiceFactory.CreateService<LeadService>().IsLeadSubmitted(securityManager.UserId, Core.Data.Entities.ContentType.Product, productId);
				}

				if (!isLeadSubmitted && !SecurityManager.ContentBehindLeadSubmit(productId.ToString(CultureInfo.InvariantCulture)))
				{
					int pageId = ServiceFactory.CreateService<PageService>().GetPageIdForSiteByName(SiteContext.Current.Site.Id, "ContentBehindLead");
					FixedUrl behindLeadFixedUrl = ServiceFactory.CreateService<FixedUrlService>().GetFixedUrl(ContentType.Page, pageId);
					var queryStringParameterCollection = new NameValueCollection
					                                  	{
					                                  		{"bl", "1"},
					                                  		{"rnr", registerNotRequiredToLeadSubmit.ToString(CultureInfo.InvariantCulture)},
					                                  		{"cids", productId.ToString(CultureInfo.InvariantCulture)},
					                                  		{"catid", categoryId.ToString(CultureInfo.InvariantCulture)},
					                                  		{"ltid", leadTypeId.ToString(CultureInfo.InvariantCulture)}
					                                  	};

					// mkt is forwarded only when present in the incoming query string.
					var marketingQueryStringParameter = HttpContext.Current.Request.QueryString["mkt"];
					if (marketingQueryStringParameter != null)
					{
						queryStringParameterCollection.Add("mkt", marketingQueryStringParameter);
					}

					handled = true;
					// The page loaded is the one referenced by the ContentBehindLead page's fixed
					// URL, and the rewrite targets that same fixed URL.
					SiteContext.Current.LoadPage(behindLeadFixedUrl.PageId);
					UrlRewriter.RewriteUrl(behindLeadFixedUrl, queryStringParameterCollection);
				}
			}
			return handled;
		}
	}
}

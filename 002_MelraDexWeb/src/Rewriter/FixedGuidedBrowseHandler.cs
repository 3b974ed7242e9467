/*
 * Maps guided-browse paths onto the BrowseCategory page. The local path is split into non-empty
 * segments. When there are at least two, and the first segment wrapped in slashes names a fixed
 * URL of type FixedGuidedBrowse, the guided browse record is loaded. The segments are then turned
 * into query parameters by position. The handler loads the BrowseCategory page, stores the fixed
 * URL on the site context with its URL as the canonical tag, and rewrites with the built
 * parameters.
 */
using System;
using Collections = System.Collections;
using System.Collections.Generic;
using Specialized = System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using MelraDex.Core.Services;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Web.Rewriter
{
    public class FixedGuidedBrowseHandler : IHandler
    {
        /// <summary>
        /// Both services are created once per handler instance, when the instance is constructed.
        /// </summary>
        private FixedUrlService _fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
        private SearchCategoryService _searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();

        public bool Handle()
        {
            bool handled = false;
            List<string> urlParameters = this.GetFilteredParameters(System.Web.HttpContext.Current.Request.Url.LocalPath);

            FixedUrl fixedUrl = null;
            // A single segment is never looked up, so a bare prefix path stays unhandled.
            if (urlParameters.Count > 1)
            {
                //the first parameter on requestUrl would be the prefix url name to come here..
                fixedUrl = this._fixedUrlService.GetFixedUrl("/" + urlParameters.First() + "/");
            }

            if (fixedUrl != null && fixedUrl.ContentType == ContentType.FixedGuidedBrowse)
            {
                handled = true;

                FixedGuidedBrowse fixedGuidedBrowse = this._searchCategoryService.GetFixedGuidedBrowse(fixedUrl.ContentId);
                Specialized.NameValueCollection queryStringParameterCollection = this.GetQueryStringParameters(
                        urlParameters,
                        fixedGuidedBrowse
                    );

                int pageId = ServiceFactory.CreateService<PageService>().GetPageIdForSiteByName(SiteContext.Current.Site.Id, "BrowseCategory");

                SiteContext.Current.LoadPage(pageId);
                SiteContext.Current.FixedUrl = fixedUrl;
                // The canonical tag is the fixed URL's own URL, not the requested path with its
                // extra segments.
                SiteContext.Current.CanonicalTag = fixedUrl.Url;

                UrlRewriter.RewriteUrl(queryStringParameterCollection);
            }
            
            return handled;
        }
        /// <summary>
        /// Add all query string parameter to a collection
        /// </summary>
        /// <param name="parameters">List of query string parameters</param>
        /// <param name="fixedGuidedBrowse">Fixed guided browse object</param>
        private Specialized.NameValueCollection GetQueryStringParameters(
            List<string> parameters,
            FixedGuidedBrowse fixedGuidedBrowse
        )
        {
            Specialized.NameValueCollection ret = new Specialized.NameValueCollection();

            string decodedChoiceIds = string.Empty;
            // For the segments deals, 12, 7, 3 and 4-9-11 this gives fgbid and catid from the
            // record, gbmis=12, gbcgi=7, gbspi=3 and soids=4,9,11. Segment 0 itself is not copied,
            // and segments after the fifth are ignored.
            for (int paramOrder=0; paramOrder<parameters.Count; paramOrder++)
            {
                switch (paramOrder)
                {
                    case 0:
                        ret.Add("fgbid", fixedGuidedBrowse.Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        ret.Add("catid", fixedGuidedBrowse.CategoryId.ToString(CultureInfo.InvariantCulture));
                        break;

                    case 1:
                        ret.Add("gbmis", parameters[paramOrder]);
                        break;

                    case 2:
                        ret.Add("gbcgi", parameters[paramOrder]);
                        break;

                    case 3:
                        ret.Add("gbspi", parameters[paramOrder]);
                        break;

                    case 4:
                        // Choice ids are hyphen-separated in the path and comma-separated in the
                        // query, so 4-9-11 becomes 4,9,11.
                        decodedChoiceIds = parameters[paramOrder].Replace('-', ',');
                        ret.Add("soids", decodedChoiceIds);
                        break;
                }
            }

            return ret;
        }
        /// <summary>
        /// Gets all relevant parameters from requested url
        /// </summary>
        private List<string> GetFilteredParameters(string requestUrl)
        {
            List<string> ret = new List<string>();
            // Leading, trailing and doubled slashes produce empty items, which are dropped; letter
            // case is kept.
            foreach (string item in requestUrl.Split('/'))
            {
                if (!string.IsNullOrWhiteSpace(item))
                    ret.Add(item);
            }
            return ret;
        }
    }


}

/*
 * Handles every request whose path contains "/browse/" by turning path segments into guided browse
 * query parameters. If the path names a category but no guided browse, the browser is redirected
 * to a shorter URL for that category's first enabled guided browse. Otherwise the "BrowseCategory"
 * page is loaded and the request is rewritten with the parsed parameters. Handle returns true for
 * any matching path, whichever branch runs.
 */
namespace MelraDex.Web.Rewriter
{
    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using System.Web;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Helpers;
    using MelraDex.Core.Services;

    #region Using Directives
    #endregion

    public class GuidedBrowseHandler : IHandler
    {
        #region Public Methods

        public bool Handle()
        {
            bool handled = false;
            string localPath = HttpContext.Current.Request.Url.LocalPath;

            if (localPath.Contains("/browse/"))
            {
                handled = true;

                // Split keeps the empty string before the leading slash, so "/shop/browse/gb12/34"
                // gives ["", "shop", "browse", "gb12", "34"].
                var stringParameters = localPath.Split('/');

                string guidedBrowseRedirectUrl = GetGuidedBrowseRedirectUrl(stringParameters);

                if (!string.IsNullOrEmpty(guidedBrowseRedirectUrl))
                {
                    UrlRewriter.Redirect(guidedBrowseRedirectUrl);
                    return handled;
                }

                var queryStringParameters = GetQueryStringParameters(stringParameters);

                var pageId = ServiceFactory.CreateService<PageService>().GetPageIdForSiteByName(SiteContext.Current.Site.Id, "BrowseCategory");
                SiteContext.Current.LoadPage(pageId);

                UrlRewriter.RewriteUrl(queryStringParameters);
            }

            return handled;
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Returns an empty string unless three things hold: the path has no guided browse id, its
        /// category id parses as an integer, and that category has at least one enabled guided
        /// browse. The new URL keeps the first path segment and the parsed values but uses the id
        /// of the first enabled guided browse.
        /// </summary>
        private string GetGuidedBrowseRedirectUrl(string[] parameters)
        {
            // The space for the category path can be so long that we exceed the maximum url
            // length, so we will create a new url with just the page name, the guided
            // browse id, the category id and the search option ids.

            var searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();

            string redirectedUrl = string.Empty;

            var queryStringParameters = GetQueryStringParameters(parameters);
            int categoryId;
            if (string.IsNullOrEmpty(queryStringParameters["gbid"]) && int.TryParse(queryStringParameters["catid"], out categoryId))
            {
                var guidedBrowses = new GuidedBrowseCollection();
                guidedBrowses.AddRange(searchCategoryService.GetGuidedBrowsesByCategoryId(categoryId).Where(x => x.Enabled));
                if (guidedBrowses.Count > 0)
                {
                    // parameters[1] is the first path segment, e.g. "shop" for "/shop/browse/...".
                    redirectedUrl = UrlHelper.GetGuidedBrowseUrl("/" + parameters[1] + "/", guidedBrowses[0].Id.ToString(CultureInfo.InvariantCulture), queryStringParameters["catid"], queryStringParameters["gbmis"], queryStringParameters["gbcgi"], queryStringParameters["gbspi"], queryStringParameters["soids"]);
                }
            }

            return redirectedUrl;
        }

        /// <summary>
        /// Maps path segments to named parameters. Segments 0 to 2 are the empty lead, the first
        /// path segment and "browse", and are ignored. If segment 3 starts with "gb" it becomes
        /// "gbid" and mapping starts at 4, otherwise at 3. The remaining segments fill catid,
        /// gbmis, gbcgi, gbspi and soids in order; extra segments are ignored and missing ones are
        /// simply absent. For example, "/shop/browse/gb12/34/1/2/3/4-9" gives gbid 12, catid 34,
        /// gbmis 1, gbcgi 2, gbspi 3 and soids "4,9".
        /// </summary>
        private NameValueCollection GetQueryStringParameters(string[] parameters)
        {
            var queryStringParameters = new NameValueCollection();

            const string GuidedBrowseIdPrefix = "gb";

            // first see if the guided browse id is available
            int mainIndex;
            // The guided browse id can only be present when the path has at least four segments.
            if (parameters.Length > 3 && parameters[3].StartsWith(GuidedBrowseIdPrefix, StringComparison.OrdinalIgnoreCase))
            {
                mainIndex = 4;
                // Replace removes every "gb" in the segment, so "gb12" gives "12".
                queryStringParameters.Add("gbid", parameters[3].Replace(GuidedBrowseIdPrefix, string.Empty));
            }
            else
            {
                mainIndex = 3;
            }

            var newParameters = new string[parameters.Length - mainIndex];

            for (int index = mainIndex; index < parameters.Length; index++)
            {
                newParameters[index - mainIndex] = parameters[index];
            }

            for (int index = 0; index < newParameters.Length; index++)
            {
                switch (index)
                {
                    // catid
                    case 0:
                        queryStringParameters.Add("catid", newParameters[index]);
                        break;
                    // gbmis
                    case 1:
                        queryStringParameters.Add("gbmis", newParameters[index]);
                        break;
                    // gbcgi
                    case 2:
                        queryStringParameters.Add("gbcgi", newParameters[index]);
                        break;
                    // gbspi
                    case 3:
                        queryStringParameters.Add("gbspi", newParameters[index]);
                        break;
                    // soids
                    case 4:
                        // Search option ids are joined by hyphens in the path and by commas in the
                        // query, e.g. "4-9-11" becomes "4,9,11".
                        string searchOptionIds = newParameters[index].Replace('-', ',');
                        queryStringParameters.Add("soids", searchOptionIds);
                        break;
                }
            }

            return queryStringParameters;
        }
        #endregion Private Methods
    }
}

/*
 * Resolves the unhandled part of the request path to a fixed URL record, then either redirects the
 * browser or stores the record in SiteContext for later handlers. A redirect happens when the
 * record points at the homepage, when its settings enable a redirect, or when it is a product with
 * no detail page that has a parent; in those cases Handle returns true. Otherwise, category and
 * article records get search option ids merged into their QueryString. The record then becomes
 * SiteContext.Current.FixedUrl and the canonical tag, and its slug is consumed. Handle returns
 * false so later handlers such as RewriteHandler and CrossSiteContentHandler can use it. The
 * helpers change only the FixedUrl object passed to them and share GetQueryString for merging ids.
 */
namespace MelraDex.Web.Rewriter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;
    using MelraDex.Core.Helpers;
    using MelraDex.Core.Services;

    public class FixedUrlHandler : IHandler
    {
        public bool Handle()
        {
            var handled = false;
            // An empty slug, for example after HomePageHandler consumed "/", skips the lookup and
            // leaves any FixedUrl already in the context untouched.
            var urlSlug = SiteContext.Current.UnhandledUrlPart.ToString();
            var fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
            FixedUrl fixedUrl = null;
            if (!string.IsNullOrEmpty(urlSlug))
            {
                fixedUrl = fixedUrlService.GetFixedUrl(urlSlug);
            }

            if (fixedUrl != null)
            {
                // Homepage "/" should never be handled with a FixedUrl
                if (fixedUrl.PageId == SiteContext.Current.Site.HomepageId)
                {
                    handled = true;
                    // ApplicationPath is "/" at the site root and the virtual directory otherwise,
                    // so the browser lands on the application's root URL.
                    UrlRewriter.Redirect(HttpContext.Current.Request.ApplicationPath);
                    return true;
                }

                bool redirectMade = false;

                // Settings are checked before the content type, so an enabled redirect wins for
                // products, categories and articles alike.
                if (RedirectFromFixedUrlSettings(fixedUrl))
                {
                    handled = true;
                    redirectMade = true;
                }
                else if (fixedUrl.ContentType == ContentType.Product)
                {
                    if (RedirectProductUrl(fixedUrl))
                    {
                        handled = true;
                        redirectMade = true;
                    }
                }
                else if (fixedUrl.ContentType == ContentType.Category)
                {
                    AddFixedCategoryBrowserDetailsToUrl(fixedUrl);
                    AddMatrixTitleSearchOptionDetails(fixedUrl);
                }
                else if (fixedUrl.ContentType == ContentType.Article)
                {
                    AddArticleDetailSearchOptionDetails(fixedUrl);
                }

                // After a redirect the context is left as it was.
                if (!redirectMade)
                {
                    SiteContext.Current.FixedUrl = fixedUrl;
                    SiteContext.Current.CanonicalTag = fixedUrl.Url;
                    // Removes exactly the matched slug from the front, so later handlers see only
                    // what follows it; for a slug of "/widgets" the remainder is empty.
                    SiteContext.Current.UnhandledUrlPart.Remove(0, urlSlug.Length);
                }
            }

            return handled;
        }

        /// <summary>
        /// Redirects only when the record has a "RedirectEnabled" setting that parses as true and a
        /// non-blank "RedirectUrl". A value such as "yes" fails bool.TryParse and means no
        /// redirect. SingleOrDefault throws if either key appears more than once.
        /// </summary>
        private static bool RedirectFromFixedUrlSettings(FixedUrl fixedUrl)
        {
            var redirected = false;
            var fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
            FixedUrlSettingCollection fixedUrlSettings = fixedUrlService.GetFixedUrlSettings(fixedUrl.Id);

            if (fixedUrlSettings != null && fixedUrlSettings.Count > 0)
            {
                FixedUrlSetting fixedUrlSetting = fixedUrlSettings.SingleOrDefault(x => x.FixedUrlSettingKey == ("RedirectEnabled"));

                if (fixedUrlSetting != null)
                {
                    bool redirectEanbled;
                    bool.TryParse(fixedUrlSetting.FixedUrlSettingValue, out redirectEanbled);

                    if (redirectEanbled)
                    {
                        var redirectUrlSetting = fixedUrlSettings.SingleOrDefault(x => x.FixedUrlSettingKey == ("RedirectUrl"));

                        if (redirectUrlSetting != null)
                        {
                            var url = redirectUrlSetting.FixedUrlSettingValue;

                            if (!string.IsNullOrWhiteSpace(url))
                            {
                                UrlRewriter.RedirectWithNoCache(url);
                                redirected = true;
                            }
                        }
                    }
                }
            }

            return redirected;
        }

        /// <summary>
        /// A product marked not to show a detail page is sent to the fixed URL of its first parent
        /// product. Products with a detail page, with no parents, or whose parent has no fixed URL
        /// are left alone, and the method returns false.
        /// </summary>
        private static bool RedirectProductUrl(FixedUrl fixedUrl)
        {
            var redirected = false;
            var productService = ServiceFactory.CreateService<ProductService>();
            var product = productService.GetProduct(fixedUrl.ContentId);

            if (product != null && !product.ShowDetailPage)
            {
                ProductCollection parentProducts = productService.GetParentProducts(product.Id);

                if (parentProducts.Count > 0)
                {
                    var fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
                    FixedUrl parentFixedUrl = fixedUrlService.GetFixedUrl(ContentType.Product, parentProducts[0].Id);

                    if (parentFixedUrl != null)
                    {
                        UrlRewriter.Redirect(parentFixedUrl.Url);
                        redirected = true;
                    }
                }
            }

            return redirected;
        }

        /// <summary>
        /// Collects search option ids from the fixed guided browses named in the category's
        /// FixedGuidedBrowseId parameter and merges them into the fixed URL as "asoids". Groups of
        /// the MatrixTitleList type contribute nothing here. With no parameter, an empty value, or
        /// no ids found, the query string is unchanged.
        /// </summary>
        private static void AddFixedCategoryBrowserDetailsToUrl(FixedUrl fixedUrl)
        {
            var searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            var parameter = ServiceFactory.CreateService<CategoryService>().GetCategoryParameter(fixedUrl.ContentId, MelraDex.Core.Data.Entities.ParameterType.FixedGuidedBrowseId);

            var searchOptionIdList = new List<int>();
            if (parameter != null && !string.IsNullOrEmpty(parameter.ParameterValue))
            {
                var guidedBrowses = searchCategoryService.GetFixedGuidedBrowseCollection(parameter.ParameterValue);
                foreach (FixedGuidedBrowse guidedBrowse in guidedBrowses)
                {
                    var groupInformation = searchCategoryService.GetFixedGuidedBrowseInformation(guidedBrowse.Id);

                    foreach (GuidedBrowseSearchGroupInformation searchGroup in groupInformation.GuidedBrowseSearchGroups)
                    {
                        if (searchGroup.GuidedBrowseSearchGroup.ListType != ListType.MatrixTitleList)
                        {
                            // A group set to include all options contributes every option of its
                            // search group; otherwise it contributes only the options picked for
                            // it.
                            if (searchGroup.GuidedBrowseSearchGroup.IncludeAllOptions)
                            {
                                searchOptionIdList.AddRange(searchCategoryService.GetSearchOptionsBySearchGroupId(searchGroup.GuidedBrowseSearchGroup.SearchGroupId).Select(s => s.Id));
                            }
                            else
                            {
                                searchOptionIdList.AddRange(searchGroup.GuidedBrowseSearchGroupSearchOptions.Select(s => s.SearchOptionId));
                            }
                        }
                    }
                }
            }

            if (searchOptionIdList.Count > 0)
            {
                // Distinct drops ids listed by more than one group before they are joined.
                var finalSoids = StringHelper.GetCommaSeparatedString(searchOptionIdList.Distinct());

                fixedUrl.QueryString = GetQueryString(fixedUrl.QueryString, finalSoids, "asoids");
            }
        }

        /// <summary>
        /// Merges a comma-separated id list into a query string under the given parameter and
        /// returns the result. If the parameter is already present, the ids are appended to its
        /// value: "a=1&amp;asoids=5" with "7,8" becomes "a=1&amp;asoids=5,7,8". An empty query
        /// string becomes "asoids=7,8", and any other string gets "&amp;asoids=7,8" appended.
        /// </summary>
        private static string GetQueryString(string queryString, string searchOptionIdList, string queryParameter)
        {
            string finalQueryString = string.Empty;

            if (queryString.Contains(queryParameter))
            {
                // ParseQueryString decodes the values, and the loop below writes them back
                // unencoded as key=value pairs; Substring then cuts the trailing "&".
                var input = System.Web.HttpUtility.ParseQueryString(queryString);

                input[queryParameter] = input[queryParameter] + "," + searchOptionIdList;

                foreach (string key in input)
                {
                    finalQueryString += key + "=" + input[key] + "&";
                }

                finalQueryString = finalQueryString.Substring(0, finalQueryString.LastIndexOf("&", StringComparison.OrdinalIgnoreCase));
            }
            else if (string.IsNullOrEmpty(queryString))
            {
                finalQueryString = queryParameter + "=" + searchOptionIdList;
            }
            else
            {
                finalQueryString = string.Concat(queryString, "&", queryParameter, "=", searchOptionIdList);
            }

            return finalQueryString;
        }

        /// <summary>
        /// Builds "mtsoids" from the "soids" in the current request plus any "soids" stored in the
        /// fixed URL's own query string. Request ids come first, and stored ids are added only if
        /// not already present: request "3,5" and stored "5,7" give "3,5,7". An id that is not an
        /// integer makes int.Parse throw.
        /// </summary>
        private static void AddMatrixTitleSearchOptionDetails(FixedUrl fixedUrl)
        {
            // Grab the search option ids that are in the url. (these are found when the user drills
            // through the guided browses or select options from the matrix title sorting list.)
            var searchOptionIds = System.Web.HttpContext.Current.Request.QueryString["soids"];
            var fixedUrlSearchOptionIds = System.Web.HttpUtility.ParseQueryString(fixedUrl.QueryString)["soids"];
            var searchOptionIdList = new List<int>();

            if (!string.IsNullOrEmpty(searchOptionIds))
            {
                searchOptionIdList.AddRange(searchOptionIds.Split(',')
                                                    .Select(int.Parse)
                                                    .ToList());
            }

            if (!string.IsNullOrEmpty(fixedUrlSearchOptionIds))
            {
                searchOptionIdList.AddRange(fixedUrlSearchOptionIds.Split(',')
                                                    .Select(int.Parse)
                                                    .ToList()
                                                    .Except(searchOptionIdList));
            }

            // Nothing is written when neither source has ids.
            if (searchOptionIdList.Any())
            {
                fixedUrl.QueryString = GetQueryString(
                    fixedUrl.QueryString,
                    StringHelper.GetCommaSeparatedString(searchOptionIdList),
                    "mtsoids");
            }
        }

        /// <summary>
        /// Builds "asoids" for an article. The list starts with the enabled search options
        /// associated with the article, then adds ids from the request's "asoids" and then ids from
        /// the fixed URL's stored "asoids", each only if not already collected.
        /// </summary>
        private static void AddArticleDetailSearchOptionDetails(FixedUrl fixedUrl)
        {
            var contentService = ServiceFactory.CreateService<ContentService>();
            var searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();

            // load the article browse search options associated with each article.
            ContentToContentCollection articleBrowseSearchOptions = contentService.GetContentToContentByContentTypes(
                fixedUrl.SiteId,
                ContentType.Article,
                ContentType.SearchOption,
                fixedUrl.ContentId);

            var searchOptionIDs = new List<int>();
            foreach (ContentToContent r in articleBrowseSearchOptions)
            {
                searchOptionIDs.Add(r.AssociatedContentId);
            }

            var commaSeparateSearchOptionIDs = StringHelper.GetCommaSeparatedString(searchOptionIDs);

            // Associations that point at disabled search options are dropped here.
            var validSearchOptionIDs = searchCategoryService.GetEnabledSearchOptions(commaSeparateSearchOptionIDs).Select(r => r.Id).ToList();

            // Grab the search option ids that are in the url. (these are found when the user drills
            // through the guided browses or select options from the article browse sorting list.)
            var searchOptionIds = System.Web.HttpContext.Current.Request.QueryString["asoids"];
            var fixedUrlSearchOptionIds = System.Web.HttpUtility.ParseQueryString(fixedUrl.QueryString)["asoids"];
            if (!string.IsNullOrEmpty(searchOptionIds))
            {
                // Except skips ids already collected and repeats within the new batch, so
                // collected [2] with request "2,6,6" adds only 6.
                validSearchOptionIDs.AddRange(searchOptionIds.Split(',')
                                                    .Select(int.Parse)
                                                    .ToList()
                                                    .Except(validSearchOptionIDs));
            }

            if (!string.IsNullOrEmpty(fixedUrlSearchOptionIds))
            {
                validSearchOptionIDs.AddRange(fixedUrlSearchOptionIds.Split(',')
                                                    .Select(int.Parse)
                                                    .ToList()
                                                    .Except(validSearchOptionIDs));
            }

            // Nothing is written when no ids were found.
            if (validSearchOptionIDs.Any())
            {
                fixedUrl.QueryString = GetQueryString(
                    fixedUrl.QueryString,
                    StringHelper.GetCommaSeparatedString(validSearchOptionIDs),
                    "asoids");
            }
        }
    }
}

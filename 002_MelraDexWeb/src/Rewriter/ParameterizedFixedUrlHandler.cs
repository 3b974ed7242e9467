/*
 * Maps paths of the form "/pfu/{fixedUrlId}/key/value/.../{two trailing segments}" onto a stored
 * fixed URL, then either redirects or rewrites to that URL's page. Handle parses the id.
 * GetSearchOptionRedirectUrl then checks the path's "soids" value for search options with enabled
 * redirects, and if any are found the request is redirected and nothing is rewritten. Otherwise
 * GetQueryStringParameters merges the path pairs with the real query string.
 * RearrangeQueryStringParameters may then move options that belong to a category search aspect
 * into "csoids", "search" and "said" before UrlRewriter.RewriteUrl runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;

namespace MelraDex.Web.Rewriter
{
    public class ParameterizedFixedUrlHandler : IHandler
    {
        /// <summary>
        /// Each handler instance creates its own services when it is constructed, and every call to
        /// Handle on that instance shares them.
        /// </summary>
        private FixedUrlService _fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
        private SearchCategoryService _searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
        private CategoryService _categoryService = ServiceFactory.CreateService<CategoryService>();

        public bool Handle()
        {
            var handled = false;
            // The path is lowercased here, so every key and value later read from path segments is
            // lowercase too.
            var localPath = HttpContext.Current.Request.Url.LocalPath.ToLowerInvariant();
            var queryString = HttpContext.Current.Request.Url.Query;

            if (localPath.StartsWith("/pfu/", StringComparison.OrdinalIgnoreCase))
            {
                // Because the path starts with "/pfu/", the split has at least three items: "",
                // "pfu" and the id segment. The id segment may be empty, in which case TryParse
                // fails and the request is left unhandled.
                var parameters = localPath.Split('/');

                int fixedUrlId;
                if (int.TryParse(parameters[2], out fixedUrlId))
                {
                    var fixedUrl = _fixedUrlService.GetFixedUrl(fixedUrlId);
                    if (fixedUrl != null)
                    {
                        // The request counts as handled whenever the fixed URL exists, whether it
                        // ends in a redirect or a rewrite.
                        handled = true;
                        var redirectUrl = GetSearchOptionRedirectUrl(parameters, queryString, fixedUrl);
                        if (!string.IsNullOrEmpty(redirectUrl))
                        {
                            UrlRewriter.Redirect(redirectUrl);
                        }
                        else
                        {
                            var queryStringParameters = GetQueryStringParameters(parameters, queryString, fixedUrl);
                            SiteContext.Current.FixedUrl = fixedUrl;
                            SiteContext.Current.LoadPage(fixedUrl.PageId);
                            UrlRewriter.RewriteUrl(fixedUrl, queryStringParameters);
                        }
                    }
                }
            }

            return handled;
        }

        /// <summary>
        /// Returns an empty string when no redirect is needed, which Handle treats as the signal to
        /// rewrite instead. Only the "soids" value taken from the path is examined; a soids value
        /// in the real query string is ignored here.
        /// </summary>
        private string GetSearchOptionRedirectUrl(string[] parameters, string query, FixedUrl fixedUrl)
        {
            var redirectUrl = string.Empty;
            var queryStringParameters = GetQueryStringParametersInPath(parameters);
            var searchOptionIdsValue = queryStringParameters["soids"];

            if (!string.IsNullOrEmpty(searchOptionIdsValue))
            {
                var redirect = false;

                // Get the new SearchOptions
                var searchOptions = new SearchOptionCollection();
                // Each option that has an enabled redirect is swapped for its destination option,
                // keeping the original order. Options without one are kept as they are, so the
                // list length never changes.
                var currentSearchOptions = _searchCategoryService.GetSearchOptions(searchOptionIdsValue);
                foreach (var searchOption in currentSearchOptions)
                {
                    var searchOptionRedirect = _searchCategoryService.GetSearchOptionRedirectBySource(searchOption.Id);
                    if (searchOptionRedirect != null && searchOptionRedirect.Enabled)
                    {
                        redirect = true;
                        searchOptions.Add(_searchCategoryService.GetSearchOption(searchOptionRedirect.DestinationOption));
                    }
                    else
                    {
                        searchOptions.Add(searchOption);
                    }
                }

                // The redirect URL is built only when at least one option was swapped; otherwise
                // the empty string is returned.
                if (redirect)
                {
                    // Generate the redirect url
                    Category category = _categoryService.GetById(fixedUrl.ContentId);
                    List<int> selectedIds = new List<int>();

                    foreach (var searchOption in searchOptions)
                    {
                        selectedIds.Add(searchOption.Id);
                    }

                    // The rebuilt path keeps the shape the parser expects:
                    // "/pfu/{id}/soids/{ids}/{category name}/{option names}".
                    // GetQueryStringParametersInPath never reads the last two segments.
                    redirectUrl = "/pfu/" + fixedUrl.Id + "/" + "soids" + "/" + selectedIds.GenerateSelectedOptionsString() + "/" + category.Name.RemoveSpecialCharacters() + "/" + selectedIds.GenerateSelectedOptionNamesString();
                    // Uri.Query includes its leading "?", so appending it gives a complete query
                    // string.
                    if (!string.IsNullOrEmpty(query))
                    {
                        redirectUrl += query;
                    }
                }
            }

            return redirectUrl;
        }

        /// <summary>
        /// Reads key/value pairs from the segments after the id and stops before the last two
        /// segments; odd indexes are keys and the next even index is the value. For
        /// "/pfu/12/soids/3-5/shoes/red-blue" the split has seven items, and the loop visits only
        /// indexes 3 and 4. The result is soids="3,5" and mtsoids="3,5".
        /// </summary>
        private NameValueCollection GetQueryStringParametersInPath(string[] parameters)
        {
            NameValueCollection result = new NameValueCollection();

            for (int i = 3; i < parameters.Length - 2; i++)
            {
                if (!string.IsNullOrEmpty(parameters[i]))
                {
                    if (i % 2 == 1)
                    {
                        // Keys are first added with an empty value, so a key whose value segment
                        // is empty still appears; the indexer assignment below replaces that empty
                        // value.
                        result.Add(parameters[i], string.Empty);
                    }
                    else if (parameters[i - 1] == "soids")
                    {
                        // Dashes separate option ids in the path and become commas, e.g. "3-5"
                        // becomes "3,5".
                        var soids = parameters[i].Replace("-", ",");
                        result[parameters[i - 1]] = soids;

                        // Because some systems copy to the soids to there own parameter list.
                        result["mtsoids"] = soids;
                    }
                    else
                    {
                        result[parameters[i - 1]] = parameters[i];
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Splits the raw query on "&amp;" and "=" without URL decoding. Items that do not split
        /// into exactly two parts, such as "flag" or "a=1=2", are dropped.
        /// </summary>
        private NameValueCollection GetQueryStringParametersInQuery(string query)
        {
            NameValueCollection result = new NameValueCollection();

            if (!string.IsNullOrEmpty(query))
            {
                // Substring(1) drops the leading "?" that Uri.Query carries.
                query = query.Substring(1);
                var queryParts = query.Split('&');
                foreach (var item in queryParts)
                {
                    var keyvalue = item.Split('=');
                    if (keyvalue.Length == 2)
                    {
                        result.Add(keyvalue[0], keyvalue[1]);
                    }
                }
            }

            return result;
        }

        private NameValueCollection GetQueryStringParameters(string[] parameters, string query, FixedUrl fixedUrl)
        {
            NameValueCollection result = new NameValueCollection();

            // Path pairs are added before query pairs, and NameValueCollection.Add combines the
            // values of a shared key. For example, path soids "3,5" and query soids=7 give
            // "3,5,7".
            result.Add(GetQueryStringParametersInPath(parameters));
            result.Add(GetQueryStringParametersInQuery(query));

            RearrangeQueryStringParameters(result, fixedUrl);

            return result;
        }

        /// <summary>
        /// Runs only for category fixed URLs with a non-empty soids value and changes the
        /// collection in place. An option whose search group appears in any search aspect of the
        /// category is moved out of soids, and that aspect is recorded once. Options in no aspect
        /// stay selected.
        /// </summary>
        private void RearrangeQueryStringParameters(NameValueCollection parameters, FixedUrl fixedUrl)
        {
            // Check if this is a category fixed url
            var soids = parameters["soids"];
            if (fixedUrl.ContentType == ContentType.Category && !string.IsNullOrEmpty(soids))
            {
                // Get the new SearchOptions and search aspect IDs
                var newSearchOptions = new SearchOptionCollection();
                var deactivatedSearchOptions = new SearchOptionCollection();
                var aspectsToSelect = new CategorySearchAspectCollection();

                var searchOptions = _searchCategoryService.GetSearchOptions(soids);
                var searchAspectsInfo = _searchCategoryService.GetSearchAspectInformation(fixedUrl.ContentId);

                foreach (var searchOption in searchOptions)
                {
                    var active = true;
                    foreach (var searchAspectInfo in searchAspectsInfo)
                    {
                        // The first aspect containing the option's search group wins, and break
                        // stops the search so each option is deactivated at most once.
                        if (searchAspectInfo.Contents.FirstOrDefault(x => x.ContentType == ContentType.SearchGroup && x.ContentId == searchOption.SearchGroupId) != null)
                        {
                            if (aspectsToSelect.FirstOrDefault(x => x.Id == searchAspectInfo.CategorySearchAspect.Id) == null)
                            {
                                aspectsToSelect.Add(searchAspectInfo.CategorySearchAspect);
                            }

                            deactivatedSearchOptions.Add(searchOption);
                            active = false;
                            break;
                        }
                    }

                    if (active)
                    {
                        newSearchOptions.Add(searchOption);
                    }
                }

                // Update the parameter collection with the new search options
                PopulateNewParameters(parameters, newSearchOptions, deactivatedSearchOptions, aspectsToSelect);
            }
        }

        /// <summary>
        /// Both counts are non-zero together, because RearrangeQueryStringParameters adds to both
        /// collections in the same step.
        /// </summary>
        private void PopulateNewParameters(NameValueCollection parameters, SearchOptionCollection validSearchOptions, SearchOptionCollection invalidSearchOptions, CategorySearchAspectCollection aspectsToSelect)
        {
            if (invalidSearchOptions.Count > 0 && aspectsToSelect.Count > 0)
            {
                // The original soids value is kept under "csoids" before soids is narrowed to the
                // remaining ids. That narrowed value is an empty string when every option was
                // moved.
                parameters.Add("csoids", parameters["soids"]);
                parameters["soids"] = validSearchOptions.GetSeparatedString(x => x.Id, ",");

                // An existing "search" or "said" value is kept, and a generated one is added only
                // when none is present; said uses the first aspect recorded.
                if (string.IsNullOrEmpty(parameters["search"]))
                {
                    parameters.Add("search", invalidSearchOptions.GetSeparatedString(x => x.Name, " "));
                }

                if (string.IsNullOrEmpty(parameters["said"]))
                {
                    parameters.Add("said", aspectsToSelect[0].Id.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using System.Web;

namespace MelraDex.Core.Helpers
{
    public static class UrlHelper
    {
        public const string NoFollowText = "nofollow";

        /// <summary>
        /// This method returns the hyphen separated search option ids for create
        /// selected options string to pass to browse/guide url
        /// </summary>
        /// <param name="searchOptions"></param>
        /// <returns></returns>
        public static string GenerateSelectedOptionsString(this List<int> searchOptions)
        {
            //sort ids
            searchOptions.Sort();

            string returnString = string.Empty;
            foreach (int searchOptionId in searchOptions)
            {
                returnString += searchOptionId + "-";
            }
            if (!string.IsNullOrEmpty(returnString))
            {
                returnString = returnString.Remove(returnString.LastIndexOf("-", StringComparison.OrdinalIgnoreCase));
            }
            return returnString;
        }


        /// <summary>
        /// This method returns the hyphen separated search option ids for create
        /// selected options string to pass to browse/guide url
        /// </summary>
        /// <param name="searchOptions"></param>
        /// <returns></returns>
        public static string GenerateSelectedOptionsString(SearchOptionCollection searchOptions)
        {
            // Ids are copied out, so the collection's own order is left as it was.
            List<int> idList = new List<int>();
            foreach (SearchOption option in searchOptions)
            {
                idList.Add(option.Id);
            }

            //sort ids
            idList.Sort();

            string returnString = string.Empty;
            foreach (int searchOptionId in idList)
            {
                returnString += searchOptionId + "-";
            }
            if (!string.IsNullOrEmpty(returnString))
            {
                returnString = returnString.Remove(returnString.LastIndexOf("-", StringComparison.OrdinalIgnoreCase));
            }
            return returnString;
        }


        /// <summary>
        /// This method returns the underscore separated search option names, ordered by id,
        /// to pass to browse/guide url
        /// </summary>
        /// <param name="searchOptions"></param>
        /// <returns></returns>
        public static string GenerateSelectedOptionNamesString(this List<int> searchOptions)
        {
            //sort ids
            searchOptions.Sort();

            string returnString = string.Empty;
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();

            foreach (int searchOptionId in searchOptions)
            {
                var option = searchCategoryService.GetSearchOption(searchOptionId);
                returnString = returnString + option.Name + "_";
            }

            if (!string.IsNullOrEmpty(returnString))
            {
                returnString = returnString.Remove(returnString.LastIndexOf("_", StringComparison.OrdinalIgnoreCase));
            }
            // Names are joined with underscores, the same character that stands in for spaces, so
            // "Steel" and "Large Size" give "Steel_Large_Size".
            return RemoveSpecialCharacters(returnString);
        }


        /// <summary>
        /// Provides a delimited string of the specified section names that have been selected
        /// </summary>
        /// <param name="searchOptions">The search options</param>
        /// <returns>A delimited list of the search options</returns>
        public static string GenerateSelectedOptionNamesString(SearchOptionCollection searchOptions)
        {
            List<int> idList = new List<int>();
            foreach (SearchOption option in searchOptions)
            {
                idList.Add(option.Id);
            }

            //sort ids
            idList.Sort();

            string returnString = string.Empty;
            foreach (int option in idList)
            {
                // If two options share an id, both positions use the name of the first one.
                SearchOption foundOption = searchOptions.FirstOrDefault(x => x.Id == option);
                returnString = returnString + foundOption.Name + "_";
            }

            if (!string.IsNullOrEmpty(returnString))
            {
                returnString = returnString.Remove(returnString.LastIndexOf("_", StringComparison.OrdinalIgnoreCase));
            }

            return RemoveSpecialCharacters(returnString);
        }

        /// <summary>
        /// This method removes all special charaters
        /// </summary>
        /// <param name="text"></param>        
        /// <returns></returns>
        public static string RemoveSpecialCharacters(this string text)
        {
            // Entities are decoded first so that "&amp;" is stripped as a symbol rather than
            // leaving "amp". For example, "Nuts &amp; Bolts" gives "Nuts_Bolts".
            text = HttpUtility.HtmlDecode(text);
            return StringHelper.FormatParameterizedUrlNames(text);
        }

        /// <summary>
        /// Gets the guided browse URL based on the given parameters
        /// </summary>
        /// <param name="browseCategoryPage">The browse category page.</param>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="categoryId">The category id.</param>
        /// <param name="mainIndexSelection">The main index selection.</param>
        /// <param name="groupIndex">Index of the group.</param>
        /// <param name="segmentIndex">Index of the segment.</param>
        /// <param name="searchOptionIds">The search option ids.</param>
        /// <returns></returns>
        public static string GetGuidedBrowseUrl(string browseCategoryPage, string guidedBrowseId, string categoryId, string mainIndexSelection, string groupIndex, string segmentIndex, string searchOptionIds)
        {
            // Builds "{page}browse/gb{id}/{category}/{main}", then adds each optional part only
            // when it is non-empty. A missing group therefore moves the segment up one position.
            // For example, page "/", id "5", category "12", main "a", ids "3-7" give
            // "/browse/gb5/12/a/3-7".
            string ext = "gb";

            StringBuilder builder = new StringBuilder();


            builder.Append(browseCategoryPage + "browse" + "/");
            builder.Append(ext + guidedBrowseId + "/");
            builder.Append(categoryId + "/");
            builder.Append(mainIndexSelection);

            if (!string.IsNullOrEmpty(groupIndex))
            {
                builder.Append("/" + groupIndex);
            }

            if (!string.IsNullOrEmpty(segmentIndex))
            {
                builder.Append("/" + segmentIndex);
            }

            if (!string.IsNullOrEmpty(searchOptionIds))
            {
                builder.Append("/" + searchOptionIds);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Gets the Fixed GB URL based on the given parameters
        /// </summary>
        /// <param name="fixedGuidedBrowseId"></param>
        /// <param name="mainIndexSelection"></param>
        /// <param name="groupIndex"></param>
        /// <param name="segmentIndex"></param>
        /// <param name="searchOptionIds"></param>
        /// <returns></returns>
        public static string GetFixedGuidedBrowseUrl(int fixedGuidedBrowseId, string mainIndexSelection, string groupIndex, string segmentIndex, string searchOptionIds)
        {
            StringBuilder builder = new StringBuilder();
            // mainIndexSelection is appended directly after the stored URL with no separator
            // added.
            FixedUrl fixedUrl = ServiceFactory.CreateService<FixedUrlService>().GetFixedUrl(ContentType.FixedGuidedBrowse, fixedGuidedBrowseId);

            builder.Append(fixedUrl.Url);
            builder.Append(mainIndexSelection);

            if (!string.IsNullOrEmpty(groupIndex))
            {
                builder.Append("/" + groupIndex);
            }

            if (!string.IsNullOrEmpty(segmentIndex))
            {
                builder.Append("/" + segmentIndex);
            }

            if (!string.IsNullOrEmpty(searchOptionIds))
            {
                builder.Append("/" + searchOptionIds);
            }

            return builder.ToString();
        }

        /// <summary>
        /// This method returns FGB url
        /// </summary>
        /// <param name="fixedUrl"></param>
        /// <param name="mainIndexSelection"></param>
        /// <param name="groupIndex"></param>
        /// <param name="segmentIndex"></param>
        /// <param name="searchOptionIds"></param>
        /// <returns></returns>
        public static string GetFixedGuidedBrowseUrl(FixedUrl fixedUrl, string mainIndexSelection, string groupIndex, string segmentIndex, string searchOptionIds)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(fixedUrl.Url);
            builder.Append(mainIndexSelection);

            if (!string.IsNullOrEmpty(groupIndex))
            {
                builder.Append("/" + groupIndex);
            }

            if (!string.IsNullOrEmpty(segmentIndex))
            {
                builder.Append("/" + segmentIndex);
            }

            if (!string.IsNullOrEmpty(searchOptionIds))
            {
                builder.Append("/" + searchOptionIds);
            }

            return builder.ToString();
        }

        /// <summary>
        /// This method formats fixed url to format user friendly PFU or GB url
        /// </summary>
        /// <param name="originalUrl"></param>
        /// <returns></returns>
        public static string FormatParameterizedFixedUrlProperties(string originalUrl)
        {
            string friendlyUrl = originalUrl;

            string spacecharacter = "_";

            /* Logic signatured to fixed urls
             * checks fixed urls only when url contains /pfu/
             */

            if (originalUrl.Contains("/pfu/"))
            {
                List<string> searchValues = new List<string>();
                searchValues.Add("%20");
                searchValues.Add(" ");

                foreach (string value in searchValues)
                {
                    friendlyUrl = friendlyUrl.Replace(value, spacecharacter);
                }

                while (friendlyUrl.Contains("__"))
                {
                    friendlyUrl = friendlyUrl.Replace("__", spacecharacter);
                }
            }
            return friendlyUrl;
        }

        /// <summary>
        /// Rebuilds the canonical "/pfu/{seg2}/{seg3}/{sorted ids}/{category}/{option names}" from
        /// fixed positions. The leading slash makes splitUrl[0] empty, so index 2 is the second
        /// path segment. The segment after "soids" must exist. For example,
        /// "/x/42/7/a/Old/soids/9-3" gives ids "3-9".
        /// </summary>
        public static string GetGuidedBrowseCanonicalUrl(string requestUrl)
        {
            FixedUrlService fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
            CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();

            string[] splitUrl = requestUrl.Split('/');
            List<int> searchOptionsId = new List<int>();
            int searchOptionsIndex = 0;

            foreach (string urlPart in splitUrl)
            {
                if (urlPart == "soids")
                {
                    break;
                }

                searchOptionsIndex++;
            }

            searchOptionsIndex++;

            string[] stringSearchoptions = splitUrl[searchOptionsIndex].Split('-');

            foreach (string searchOption in stringSearchoptions)
            {
                int optionsId = 0;
                // Pieces of the id segment that are not numbers are dropped.
                if (Int32.TryParse(searchOption, out optionsId))
                {
                    searchOptionsId.Add(optionsId);
                }
            }

            // The path segment at index 5 is the category name used when no fixed URL or category
            // is found for seg2.
            string currentCategoryName = splitUrl[5];

            int categoryId = 0;
            if (Int32.TryParse(splitUrl[2], out categoryId))
            {

                FixedUrl fixedUrl = fixedUrlService.GetFixedUrl(categoryId);

                if (fixedUrl != null)
                {
                    Category currentCategory = categoryService.GetById(fixedUrl.ContentId);
                    if (currentCategory != null)
                    {
                        currentCategoryName = UrlHelper.RemoveSpecialCharacters(currentCategory.Name);
                    }
                }
            }

            // GenerateSelectedOptionsString sorts searchOptionsId in place before the names call,
            // and both produce the same id order.
            return "/pfu/" + splitUrl[2] + "/" + splitUrl[3] + "/" + GenerateSelectedOptionsString(searchOptionsId) + "/" + currentCategoryName + "/" + GenerateSelectedOptionNamesString(searchOptionsId);
        }

        /// <summary>
        /// Helper method that checks to see if a url is external to the site based on a host check
        /// </summary>
        /// <param name="navigationUrl">Url to check if it's external</param>
        /// <returns>True if the url is external</returns>
        public static bool IsExternalUrl(string navigationUrl)
        {
            bool isExternalUrl = false;
            Uri navigationUri = null;
            if (Uri.TryCreate(navigationUrl, UriKind.RelativeOrAbsolute, out navigationUri))
            {
                if (navigationUri != null && navigationUri.IsAbsoluteUri && HttpContext.Current != null)
                {
                    Uri currentPageUri = null;
                    if (Uri.TryCreate(HttpContext.Current.Request.Url.AbsoluteUri, UriKind.RelativeOrAbsolute, out currentPageUri))
                    {
                        if (!string.Equals(currentPageUri.Host, navigationUri.Host, StringComparison.InvariantCultureIgnoreCase))
                        {
                            isExternalUrl = true;
                        }
                    }
                }
            }

            return isExternalUrl;
        }

        /// <summary>
        /// Gets http text based on whether it's normal or secured
        /// </summary>
        /// <param name="isHttps">Site is secured or not</param>
        /// <returns>Protocol type</returns>
        public static string GetSiteProtocolText(bool isHttps)
        {
            return isHttps ? "https://" : "http://";
        }
    }
}

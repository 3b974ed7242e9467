/*
 * Turns a category naming rule and a set of selected search options into a display name, a
 * guided-browse link title or a matrix product title. GetSearchOptionNames first reduces the
 * options to one text per search group id, and loads each SearchGroup into the shared
 * _searchGroups cache along the way. Each public builder can then wrap those texts with its own
 * per-group prefix and suffix. JoinSearchOptionNames puts the texts into the rule's {a|b} blocks
 * and [[g:id:g]] tokens, and FormatGeneratedName strips whatever tokens are left.
 * JoinSearchOptionNames reads _searchGroups without a check, so it depends on GetSearchOptionNames
 * having run first for the same options.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;

namespace MelraDex.Core.Services
{
    public class CategoryNameGenerator
    {
        /// <summary>
        /// In naming rules '|' separates the alternatives inside a {...} block. A block with no
        /// matching alternative keeps its bars, so the title builders strip them at the end.
        /// </summary>
        private const char Pipeline = '|';

        private SearchCategoryService _searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
        /// <summary>
        /// Filled only by GetSearchOptionNames and never cleared, so a group is looked up at most
        /// once for the life of this instance.
        /// </summary>
        private Dictionary<int, SearchGroup> _searchGroups = new Dictionary<int, SearchGroup>();

        /// <summary>
        /// Unlike the two title builders, this method does not strip '|' from its result.
        /// </summary>
        public string BuildCategoryName(string namingRule, SearchOptionCollection searchOptions)
        {
            var searchOptionNames = GetSearchOptionNames(searchOptions);
            return JoinSearchOptionNames(namingRule, searchOptionNames);
        }

        public string BuildGuidedBrowseLinkTitle(GuidedBrowseSearchGroupInformationCollection guidedBrowseSearchGroups, SearchOptionCollection searchOptions, string namingRule)
        {
            var searchOptionNames = GetSearchOptionNames(searchOptions);

            foreach (GuidedBrowseSearchGroupInformation guidedBrowseSearch in guidedBrowseSearchGroups)
            {
                var guidedBrowseSearchGroup = guidedBrowseSearch.GuidedBrowseSearchGroup;

                // Only groups that have a selected option get the guided-browse prefix and suffix.
                // If the collection lists a group more than once, the prefix and suffix are added
                // each time.
                if (searchOptionNames.ContainsKey(guidedBrowseSearchGroup.SearchGroupId))
                {
                    if (!string.IsNullOrEmpty(guidedBrowseSearchGroup.Prefix))
                    {
                        searchOptionNames[guidedBrowseSearchGroup.SearchGroupId] = guidedBrowseSearchGroup.Prefix + " " + searchOptionNames[guidedBrowseSearchGroup.SearchGroupId];
                    }

                    if (!string.IsNullOrEmpty(guidedBrowseSearchGroup.Suffix))
                    {
                        searchOptionNames[guidedBrowseSearchGroup.SearchGroupId] = searchOptionNames[guidedBrowseSearchGroup.SearchGroupId] + " " + guidedBrowseSearchGroup.Suffix;
                    }
                }
            }

            string guidedBrowseLinkTitle = JoinSearchOptionNames(namingRule, searchOptionNames);

            guidedBrowseLinkTitle = StringHelper.RemoveCharacter(Pipeline, guidedBrowseLinkTitle);

            return guidedBrowseLinkTitle;
        }

        /// <summary>
        /// Build a matrix product name using search text and search option.
        /// </summary>
        /// <param name="namingRule"></param>
        /// <param name="category"></param>
        /// <param name="searchOptions"></param>
        /// <param name="vendorCollection"></param>
        /// <param name="searchText"></param>
        /// <param name="searchAspectId"></param>
        /// <param name="displaySearchText">If show search text in the title.</param>
        /// <returns></returns>
        public string BuildMatrixTitle(string namingRule, Category category, SearchOptionCollection searchOptions, VendorCollection vendorCollection, string searchText, int searchAspectId, bool displaySearchText)
        {
            var searchOptionNames = GetSearchOptionNames(searchOptions);

            // The category's groups are fetched on every call and are not cached, unlike the
            // search groups.
            var categorySearchGroups = _searchCategoryService.GetCategorySearchGroupsByCategoryId(category.Id);

            StringBuilder nameBuilder = new StringBuilder();

            foreach (CategorySearchGroup categorySearchGroup in categorySearchGroups)
            {
                if (searchOptionNames.ContainsKey(categorySearchGroup.SearchGroupId))
                {
                    if (!string.IsNullOrEmpty(categorySearchGroup.MatrixPrefix))
                    {
                        searchOptionNames[categorySearchGroup.SearchGroupId] = categorySearchGroup.MatrixPrefix + " " + searchOptionNames[categorySearchGroup.SearchGroupId];
                    }

                    if (!string.IsNullOrEmpty(categorySearchGroup.MatrixSuffix))
                    {
                        searchOptionNames[categorySearchGroup.SearchGroupId] = searchOptionNames[categorySearchGroup.SearchGroupId] + " " + categorySearchGroup.MatrixSuffix;
                    }
                }
            }

            nameBuilder.Append(JoinSearchOptionNames(namingRule, searchOptionNames));

            var matrixTitle = nameBuilder.ToString().Trim();

            string additional = string.Empty;
            // Holds the literal "[[st]]" token if the title contains one; otherwise it is null.
            var searchPlaceHolder = Regex.Matches(matrixTitle, @"\[\[st\]\]").Cast<Match>().Select(m => m.Value).FirstOrDefault();

            // Search text is added only when the title does not already contain it, compared
            // trimmed and case-insensitively. For example, the title "Mouse Antibody" with the
            // search text "antibody" is left as it is.
            if (displaySearchText && !string.IsNullOrEmpty(searchText) && !matrixTitle.ToLower().Trim().Contains(searchText.ToLower().Trim()))
            {
                // If the search text is not contained in the title, then use the prefix and suffix text with search text
                CategorySearchAspect searchAspect = _searchCategoryService.GetCategorySearchAspect(searchAspectId);

                string prefix = string.Empty;

                string suffix = string.Empty;

                additional = string.Empty;

                // If the aspect is not found, the prefix and suffix stay empty, but the separating
                // spaces are still added.
                if (searchAspect != null)
                {
                    prefix = searchAspect.PrefixText;
                    suffix = searchAspect.SuffixText;
                }

                // With a placeholder, the search text replaces the token in place and the aspect
                // prefix and suffix do not appear in the title. Without one, they are put in
                // front: prefix "anti", text "CD4", suffix "antibody" and title "Rabbit" give
                // "anti CD4 antibody Rabbit".
                if (!string.IsNullOrEmpty(searchPlaceHolder))
                {
                    additional = prefix + " " + searchText + " " + suffix + " ";
                    matrixTitle = matrixTitle.Replace(searchPlaceHolder, searchText);
                }
                else
                {
                    matrixTitle = (prefix + " " + searchText + " " + suffix + " " + matrixTitle).Trim();
                }

                matrixTitle = StringHelper.RemoveLeadingAndTrailingWhitespaces(matrixTitle, '-');
            }
            else if (!string.IsNullOrEmpty(searchPlaceHolder))
            {
                // When the search text is not used, the placeholder is removed, and every
                // apostrophe in the title is removed with it.
                matrixTitle = matrixTitle.Replace(searchPlaceHolder, string.Empty);
                matrixTitle = StringHelper.RemoveCharacter('\'', matrixTitle);
            }

            additional = string.Empty;

            // Matches vendor tokens of the form [[v:single|v:multiple]], where each part may hold
            // only word characters, whitespace and dots. With one vendor the first part plus the
            // vendor's name is used, so "[[v:by|v:various vendors]]" with vendor V gives "by V".
            // With several vendors the second part is used, and with none the token is removed.
            Regex regex = new Regex(@"\[\[v:([\w\s.]*)\|v:([\w\s.]*)]]");
            var matches = regex.Matches(matrixTitle);
            if (vendorCollection != null && vendorCollection.Any())
            {
                if (vendorCollection.Count == 1)
                {
                    if (matches.Count > 0)
                    {
                        additional = matches[0].Groups[1].Value + " " + vendorCollection.First().Name;
                    }
                }
                else
                {
                    if (matches.Count > 0)
                    {
                        additional = matches[0].Groups[2].Value;
                    }
                }
            }

            // Every vendor token is replaced with the text taken from the first match.
            matrixTitle = regex.Replace(matrixTitle, additional);

            matrixTitle = StringHelper.RemoveCharacter(Pipeline, matrixTitle).Trim();

            return matrixTitle;
        }

        /// <summary>
        /// Builds the names of the search options, grouped by search group.
        /// </summary>
        /// <param name="searchOptions">The search options.</param>
        /// <returns></returns>
        private Dictionary<int, string> GetSearchOptionNames(SearchOptionCollection searchOptions)
        {
            // Options of the same group are joined with ", ". For options "Mouse" and "Rat" in a
            // group with no prefix or suffix, the entry becomes "Mouse, Rat ". The earlier text is
            // trimmed before each join, but the newest piece keeps its trailing space.
            Dictionary<int, string> searchOptionNames = new Dictionary<int, string>();

            foreach (SearchOption searchOption in searchOptions)
            {
                if (!_searchGroups.ContainsKey(searchOption.SearchGroupId))
                {
                    _searchGroups[searchOption.SearchGroupId] = _searchCategoryService.GetSearchGroup(searchOption.SearchGroupId);
                }

                // build the name of the search option
                string searchOptionName = BuildSearchOptionName(searchOption, _searchGroups[searchOption.SearchGroupId]);

                // add the search option name to this its corresponding search group
                if (searchOptionNames.ContainsKey(searchOption.SearchGroupId))
                {
                    searchOptionNames[searchOption.SearchGroupId] = searchOptionNames[searchOption.SearchGroupId].Trim() + ", " + searchOptionName;
                }
                else
                {
                    searchOptionNames[searchOption.SearchGroupId] = searchOptionName;
                }
            }

            return searchOptionNames;
        }

        /// <summary>
        /// Every piece is followed by one space, so prefix "anti", name "CD4" and suffix "clone"
        /// give "anti CD4 clone ". The trailing space is removed by later trimming or whitespace
        /// collapsing.
        /// </summary>
        private string BuildSearchOptionName(SearchOption searchOption, SearchGroup searchGroup)
        {
            string searchOptionName = string.Empty;

            string prefix = searchGroup.PrefixText;

            string suffix = searchGroup.SuffixText;

            // add prefix
            if (!string.IsNullOrEmpty(prefix))
            {
                searchOptionName = prefix + " ";
            }

            // add search option word
            searchOptionName = searchOptionName + searchOption.Name + " ";

            // add suffix
            if (!string.IsNullOrEmpty(suffix))
            {
                searchOptionName = searchOptionName + suffix + " ";
            }

            return searchOptionName;
        }

        /// <summary>
        /// Builds name from words of selected search options.
        /// </summary>
        /// <param name="namingRule">The category naming rule.</param>
        /// <param name="searchOptionNames">The search option names by search group id.</param>
        private string JoinSearchOptionNames(string namingRule, Dictionary<int, string> searchOptionNames)
        {
            var nameBuilder = new StringBuilder();

            if (!string.IsNullOrEmpty(namingRule))
            {
                nameBuilder.Append(namingRule);
            }

            // The lazy pattern takes the text between each pair of braces, so "{a} x {b}" yields
            // "a" and "b". A null or empty rule yields nothing.
            string[] rules = Regex.Matches(namingRule ?? string.Empty, @"(?<=\{)(.*?)(?=\})").Cast<Match>().Select(m => m.Value).ToArray();

            if (rules.Length > 0)
            {
                foreach (var rule in rules)
                {
                    bool flag = false;

                    // The first alternative whose group token has a selected option wins. The
                    // whole block text is replaced by that alternative with its tokens filled in,
                    // and the braces are left for FormatGeneratedName. For example,
                    // "{[[g:3:g]]|[[g:4:g]]} Kit" with only group 4 selected as "Rat " becomes
                    // "{Rat } Kit", and then "Rat Kit".
                    foreach (var ruleValue in rule.Split('|'))
                    {
                        if (flag)
                        {
                            break;
                        }

                        foreach (int searchGroupId in searchOptionNames.Keys)
                        {
                            string searchGroupIdString = searchGroupId.ToString(CultureInfo.InvariantCulture);
                            string guidedBrowseSearchGroupId = "[[[[g:" + searchGroupIdString + ":g]]]]";
                            string searchOptionGroupId = "[[g:" + searchGroupIdString + ":g]]";
                            string searchGroupName = _searchGroups[searchGroupId].Name;

                            // This tests for the whole group token, so id 1 does not match an
                            // alternative referring to group 12.
                            if (ruleValue.Contains(searchOptionGroupId))
                            {
                                // The longer guided token contains the plain token as a substring,
                                // so it must be replaced first. The other order would leave
                                // brackets around the option name.
                                var tempStr = ruleValue.Replace(guidedBrowseSearchGroupId, searchGroupName);
                                tempStr = tempStr.Replace(searchOptionGroupId, searchOptionNames[searchGroupId]);

                                // StringBuilder.Replace changes every occurrence, so a block that
                                // appears twice in the rule is filled in both places.
                                nameBuilder.Replace(rule, tempStr);

                                flag = true;
                                break;
                            }
                        }
                    }
                }
            }

            // This second pass fills the tokens outside blocks and in blocks that were left
            // unmatched. With no rule, the group texts are simply appended with spaces between
            // them.
            foreach (int searchGroupId in searchOptionNames.Keys)
            {
                if (!string.IsNullOrEmpty(namingRule))
                {
                    string searchGroupIdString = searchGroupId.ToString(CultureInfo.InvariantCulture);
                    string guidedBrowseSearchGroupId = "[[[[g:" + searchGroupIdString + ":g]]]]";
                    string searchOptionGroupId = "[[g:" + searchGroupIdString + ":g]]";
                    string searchGroupName = _searchGroups[searchGroupId].Name;

                    nameBuilder.Replace(guidedBrowseSearchGroupId, searchGroupName);
                    nameBuilder.Replace(searchOptionGroupId, searchOptionNames[searchGroupId]);
                }
                else
                {
                    nameBuilder.Append(" ");
                    nameBuilder.Append(searchOptionNames[searchGroupId]);
                }
            }

            // Removed guided browse search group ids
            // Removed search option ids
            // Removed '{' and '}'
            // Removed extra spaces
            return FormatGeneratedName(nameBuilder.ToString().Trim());
        }

        private string FormatGeneratedName(string generatedName)
        {
            // Removes any leftover guided and plain group tokens, then all braces, then collapses
            // each run of whitespace to one space, and finally applies the helper with '-'.
            return StringHelper.RemoveLeadingAndTrailingWhitespaces(Regex.Replace(Regex.Replace(Regex.Replace(generatedName, @"(\[\[\[\[g:[a-zA-Z0-9]*:g\]]]])|(\[\[g:[a-zA-Z0-9]*:g\]])", string.Empty), @"[{}]", string.Empty), @"\s+", " "), '-');
        }
    }
}

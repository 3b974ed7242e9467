/*
 * Gathers the search options of guided browse search groups through SearchCategoryService and
 * combines them into every cross-group combination. Each group either takes every option of its
 * underlying search group (IncludeAllOptions) or only its hand-picked options, which are fetched
 * by a comma-separated id list. GetSearchOptionPermutations drives the main path: it loads the
 * enabled option-list groups of one fixed guided browse and orders them Primary, then Secondary,
 * then None. It then folds each group's options into BuildSearchOptionsPermutations one group at a
 * time. Each public method creates its own service instance, and no state is shared between calls.
 */
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Core.Helpers
{
    public static class GuidedBrowseHelper
    {
        /// <summary>
        /// Returns the options for one group in the order the service returns them; unlike the
        /// collection overload, nothing is sorted by SortOrder here. The empty collection created
        /// first is always replaced by one of the two service results.
        /// </summary>
        public static SearchOptionCollection GetSearchOptions(GuidedBrowseSearchGroup guidedBrowseSearchGroupInfo)
        {
            var service = ServiceFactory.CreateService<SearchCategoryService>();
            var searchOptions = new SearchOptionCollection();
            if (guidedBrowseSearchGroupInfo.IncludeAllOptions)
            {
                searchOptions = service.GetSearchOptionsBySearchGroupId(guidedBrowseSearchGroupInfo.SearchGroupId);
            }
            else
            {
                // Only the SearchOptionId of each selected group option is kept, so the follow-up
                // query loads the full option records for exactly those ids.
                var optionIds = StringHelper.GetCommaSeparatedString(service.GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroupInfo.Id), g => g.SearchOptionId);
                searchOptions = service.GetSearchOptions(optionIds);
            }
            return searchOptions;
        }

        /// <summary>
        /// provides back a collection of grouped search options any merged search options for the entire collection of Guided Browse Search Groups
        /// those search groups are passed in Queried from the .GetGuidedBrowseSearchGroupsByGuidedBrowseId() method within the ISearchCategoryProvider
        /// 
        /// This provides the column presentation to the view for all search options (so all search Guided Browse Search Groups will now have 
        /// inherited all the merged search options regardless if they have specifically selected any from the dashboard search column
        /// everything will merged and inherited into new and specific collections
        /// </summary>
        public static GuidedBrowseSearchGroupSearchOptionInformationCollection GetSearchOptions(GuidedBrowseSearchGroupCollection guidedBrowseSearchGroups)
        {
            // Builds one information item per group, in the input order, so the view gets one
            // column per group.
            var service = ServiceFactory.CreateService<SearchCategoryService>();
            var searchOptionInformationCollection = new GuidedBrowseSearchGroupSearchOptionInformationCollection();
            foreach (GuidedBrowseSearchGroup guidedBrowseSearchGroup in guidedBrowseSearchGroups)
            {
                GuidedBrowseSearchGroupSearchOptionInformation searchOptionInformation = new GuidedBrowseSearchGroupSearchOptionInformation();
                searchOptionInformation.SearchGroup = guidedBrowseSearchGroup;
                if (guidedBrowseSearchGroup.IncludeAllOptions)
                {
                    // OrderBy is stable, so options with equal SortOrder keep the order the
                    // service returned them in.
                    searchOptionInformation.SearchOptions.AddRange(service.GetSearchOptionsBySearchGroupId(guidedBrowseSearchGroup.SearchGroupId).OrderBy(so => so.SortOrder));
                }
                else
                {
                    var optionIds = StringHelper.GetCommaSeparatedString(service.GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroup.Id), g => g.SearchOptionId);
                    searchOptionInformation.SearchOptions.AddRange(service.GetSearchOptions(optionIds).OrderBy(so => so.SortOrder));
                }
                searchOptionInformationCollection.Add(searchOptionInformation);
            }

            return searchOptionInformationCollection;
        }

        /// <summary>
        /// Extends every existing combination with each new option, giving a Cartesian product. For
        /// example, [[a1],[a2]] with new options {b1,b2,b3} yields
        /// [a1,b1],[a1,b2],[a1,b3],[a2,b1],[a2,b2],[a2,b3], which is 2 × 3 = 6 new collections.
        /// Each result is a fresh collection, so the input combinations are not modified.
        /// </summary>
        public static List<SearchOptionCollection> BuildSearchOptionsPermutations(List<SearchOptionCollection> optionPermutations, SearchOptionCollection newSearchOptions)
        {
            var newSearchOptionsPermutations = new List<SearchOptionCollection>();
            // An empty list means no group has contributed yet, so the else branch seeds one
            // single-option combination per new option.
            if (optionPermutations.Count > 0)
            {
                if (newSearchOptions.Count > 0)
                {
                    foreach (SearchOptionCollection options in optionPermutations)
                    {
                        foreach (SearchOption option in newSearchOptions)
                        {
                            // A new collection is built for every pair, because appending to the
                            // shared options would leak one option into the sibling combinations.
                            var updatedSearchOptions = new SearchOptionCollection();
                            updatedSearchOptions.AddRange(options);
                            updatedSearchOptions.Add(option);
                            newSearchOptionsPermutations.Add(updatedSearchOptions);
                        }
                    }
                }
                else
                {
                    // A group with no options leaves the combinations as they are, returning the
                    // same list instance. Together with the seeding branch (an empty seed plus no
                    // options stays empty), this means empty groups are skipped wherever they
                    // fall.
                    return optionPermutations;
                }
            }
            else
            {
                foreach (SearchOption option in newSearchOptions)
                {
                    var updatedSearchOptions = new SearchOptionCollection();
                    updatedSearchOptions.Add(option);
                    newSearchOptionsPermutations.Add(updatedSearchOptions);
                }
            }
            return newSearchOptionsPermutations;
        }

        /// <summary>
        /// Keeps the original relative order within each level. Any group whose level is not
        /// Primary, Secondary or None is left out of the result. The input is enumerated three
        /// times, once per level.
        /// </summary>
        public static List<GuidedBrowseSearchGroup> OrderGuidedBrowseSearchGroupsByNavigationLevel(IEnumerable<GuidedBrowseSearchGroup> guidedBrowseSearchGroups)
        {
            var orderedGuidedBrowseSearchGroups = new List<GuidedBrowseSearchGroup>();
            foreach (GuidedBrowseSearchGroup guidedBrowseSearchGroup in guidedBrowseSearchGroups.Where(gb => gb.NavigationLevel == NavigationLevel.Primary))
            {
                orderedGuidedBrowseSearchGroups.Add(guidedBrowseSearchGroup);
            }
            foreach (GuidedBrowseSearchGroup guidedBrowseSearchGroup in guidedBrowseSearchGroups.Where(gb => gb.NavigationLevel == NavigationLevel.Secondary))
            {
                orderedGuidedBrowseSearchGroups.Add(guidedBrowseSearchGroup);
            }
            foreach (GuidedBrowseSearchGroup guidedBrowseSearchGroup in guidedBrowseSearchGroups.Where(gb => gb.NavigationLevel == NavigationLevel.None))
            {
                orderedGuidedBrowseSearchGroups.Add(guidedBrowseSearchGroup);
            }
            return orderedGuidedBrowseSearchGroups;
        }

        /// <summary>
        /// The group order decides the option order inside each combination. For example, a Primary
        /// group's option always comes before a Secondary group's option.
        /// </summary>
        public static List<SearchOptionCollection> GetSearchOptionPermutations(int fixedGuidedBrowseId)
        {
            var service = ServiceFactory.CreateService<SearchCategoryService>();
            var optionPermutations = new List<SearchOptionCollection>();
            // Only enabled groups whose ListType is SearchOptionList take part; other list types
            // never contribute options.
            foreach(GuidedBrowseSearchGroup searchGroup in OrderGuidedBrowseSearchGroupsByNavigationLevel(service.GetGuidedBrowseSearchGroupsByGuidedBrowseId(fixedGuidedBrowseId, GuidedBrowseType.FixedGuidedBrowse).Where(g => g.Enabled && g.ListType == ListType.SearchOptionList)))
            {
                var newSearchOptions = GetSearchOptions(searchGroup);
                // The returned list replaces the accumulator, so each pass builds on the
                // combinations of all earlier groups.
                optionPermutations = BuildSearchOptionsPermutations(optionPermutations, newSearchOptions);
            }
            return optionPermutations;
        }
        
    }
}

/*
 * Holds the paging settings for a browse over one selected index and search group, bounded by a
 * begin and an end SearchOption.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class BrowseSearchOptionInformation
    {
        public string SelectedBrowseIndex { get; set; }
        public int PageIndex { get; set; }
        public int ResultsPerPage { get; set; }
        public int SearchGroupId { get; set; }
        public SearchOption BeginSearchOption { get; set; }
        public SearchOption EndSearchOption { get; set; }
    }
}

using System;
using System.Linq;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// For in the query used to retrieve campaign data in the campaign list
    /// </summary>
    [Serializable]
    public class CampaignListQueryParameter
    {

        /// <summary>
        /// The website Id is required to retrieve campaigns for a given website
        /// </summary>
        public int SiteId { get; set; }
        
        /// <summary>
        /// Used to filter the campaign list
        /// </summary>
        public int CampaignId { get; set; }

        /// <summary>
        /// Used to filter the campaign list
        /// </summary>
        public string CampaignName { get; set; }

        /// <summary>
        /// Used to filter the campaign name list
        /// </summary>
        public string CampaignStatus { get; set; }

        /// <summary>
        /// Used to filter the campaign name list
        /// </summary>
        public int? CampaignType { get; set; }

        /// <summary>
        /// Used to filter the campaign name list
        /// </summary>
        public bool? Private { get; set; }

        /// <summary>
        /// Used to filter the campaign name list
        /// </summary>
        public int? CampaignYear { get; set; }

        /// <summary>
        /// Used to filter the campaigns associated with a given article
        /// </summary>
        public int? AssociatedArticle { get; set; }

        /// <summary>
        /// Page index to return in the campaign name list
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// Records per page expected in the campaign name list
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Field to sort by for the campaign name list
        /// </summary>
        public string SortBy { get; set; }

        /// <summary>
        /// Sort order for the campaign name list
        /// </summary>
        public string SortOrder { get; set; }

        /// <summary>
        /// Derived from page index and page size
        /// </summary>
        public int StartIndex
        {
            // Row number of the first record on the page, counted from 1. PageIndex is 1-based:
            // PageIndex 3 with PageSize 25 gives 51.
            get
            {
                // With PageIndex 0 this gives a negative start, so callers must pass 1 or more.
                return PageSize * (PageIndex - 1) + 1;
            }
        }

        /// <summary>
        /// Derived from the page index and page size
        /// </summary>
        public int EndIndex
        {
            get
            {
                // Last row on the page, inclusive: PageIndex 3 with PageSize 25 gives 75.
                return PageSize * PageIndex;
            }
        }

        /// <summary>
        /// Compared as a date text in SQL, for example "2020-01-31", against both scheduled and
        /// rescheduled dates.
        /// </summary>
        public string ScheduledDate { get; set; }

        /// <summary>
        /// Zero or less turns the vendor filter off.
        /// </summary>
        public int VendorId { get; set; }
    }
}

using System.Collections.Generic;

namespace MelraDex.Core.IndexedSearch.Dto
{
    /// <summary>
    /// This document will be stored in lucene index along with search result
    /// which helps in inflate the result fast
    /// </summary>
    public class SiteSearchAllResultsListDocument
    {
        /// <summary>
        /// All result node list
        /// </summary>
        public List<SiteSearchAllResultDocument> ResultList { get; set; }
    }
}

/*
 * Pairs a GuidedBrowseSearchGroup with its search options.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    public class GuidedBrowseSearchGroupSearchOptionInformation
    {
        public GuidedBrowseSearchGroup SearchGroup { get; set; }
        public SearchOptionCollection SearchOptions { get; set; }

        /// <summary>
        /// Fills both settable properties, so a new instance exposes no null until a caller assigns
        /// one.
        /// </summary>
        public GuidedBrowseSearchGroupSearchOptionInformation()
        {
            SearchGroup = new GuidedBrowseSearchGroup();
            SearchOptions = new SearchOptionCollection();
        }
    }
}

/*
 * Records one prebuilt guided browse page: its browse type and id, the search options behind it as
 * strings, a start character, a range index and the first and last search option of the range by
 * name and id.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class PrebuiltGuidedBrowse : EntityBase
    {
        public GuidedBrowseType GuidedBrowseType { get; set; }
        public int GuidedBrowseId { get; set; }
        public string GuidedBrowseSearchOptions { get; set; }
        public string FixedGuidedBrowseSearchOptions { get; set; }
        public string StartCharacter { get; set; }
        public int RangeIndex { get; set; }
        public string StartSearchOptionName { get; set; }
        public string EndSearchOptionName { get; set; }
        public int StartSearchOptionId { get; set; }
        public int EndSearchOptionId { get; set; }
        public string AllSearchOptionIds { get; set; }
        public string PreviousSearchOptions { get; set; }
    }
}
